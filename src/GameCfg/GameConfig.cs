using System;
using System.Security;

using Mono.Xml;

using UnityEngine;
using System.Globalization;

namespace GameCfg
{
	//游戏内部配置,各个加载时读取的配置
	public class GameConfig
	{
		public static string Version = "6";
		
		public static CameraParam camera;
		
		
		//载入游戏配置
		public static void Load()
		{
			TextAsset camText = Singleton<ResMgr>.Instance.GetObj("config/camera", true) as TextAsset;
			camera = new CameraParam();
			camera.Load(camText.text);
		
			ConfigManager.LoadAllConfig();
		}
	}

	public class SceneConfig
	{
		SecurityElement cfg;
		
		public SceneConfig(SecurityElement cfg)
		{
			this.cfg = cfg;
		}
		
		public Vector2 GetSceneF2(string param, string mode)
		{
			string str = cfg.SearchForChildByTag(mode).SearchForChildByTag(param).Text;
			string[] strs = str.Split(',');
			return new Vector2(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture));
		}
		
		
		public Vector3 GetSceneF3(string param, string mode)
		{
			string str = cfg.SearchForChildByTag(mode).SearchForChildByTag(param).Text;
			string[] strs = str.Split(',');
			return new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
		}
		
		public Rect GetSceneF4(string param, string mode)
		{
			string str = cfg.SearchForChildByTag(mode).SearchForChildByTag(param).Text;
			string[] strs = str.Split(',');
			return new Rect(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture), float.Parse(strs[3], CultureInfo.InvariantCulture));
		}
		
		public float GetSceneF1(string param, string mode)
		{
			string str = cfg.SearchForChildByTag(mode).SearchForChildByTag(param).Text;
			
			return float.Parse(str, CultureInfo.InvariantCulture);
		}

	}
	public class CameraParam
	{
		public SecurityElement Cfg;
		
		public CameraParam()
		{
		}
		
		public void Load(string xml)
		{
			SecurityParser sp = new SecurityParser();
			sp.LoadXml(xml);
			Cfg = sp.ToXml();
			
			if (GlobalCfg.IsAgent)
			{
				SearchNewHost();
			}
		}
		
		private void SearchNewHost()
		{
			SecurityElement newHost = Cfg.SearchForChildByTag("host");
			if (newHost == null)
			{
				return;
			}
			
			GlobalCfg.ServerIP = newHost.SearchForChildByTag("ip").Text;
			GlobalCfg.ServerPORT = newHost.SearchForChildByTag("port").Text;
			
			Debuger.Log("使用新的登陆地址：" + GlobalCfg.ServerIP);
		}
		
		public SceneConfig GetSceneCfg(string scene)
		{
			SceneConfig sceneConfig = new SceneConfig(Cfg.SearchForChildByTag(scene));
			return sceneConfig;
		}

	}
}
