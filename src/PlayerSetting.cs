/*
 * Player preferences stored in Unity PlayerPrefs. Each setter writes its key and calls Save at
 * once, and each getter falls back to a default when the key is absent. Name, account and password
 * are cached in fields after the first read, while the other settings read PlayerPrefs on every
 * access. The password is kept as Base64 of bytes protected with DPAPI for the current user.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class PlayerSetting : Singleton<PlayerSetting> {
	private const string NICKNAME = "NickName";
	private const string ACCOUNT = "Account";
	private const string PWD = "pdw";
    private const string NEWGUIDEID = "NewGuideId";
	private const string CAMERAMODE = "CameraView";
	private const string AUDIOBG = "AudioBg";
	private const string AUDIOSOUND = "AudioSound";
	private const string SELECTROLEJOB = "SelectRoleJob";

	private string _nickname;
	private string _account = string.Empty;
	private string _pwd = string.Empty;
	public string NickName
	{
		get
		{
			// null marks this cache as not yet loaded, unlike Account and Pwd, which use the empty
			// string for that.
			if(_nickname == null && PlayerPrefs.HasKey(NICKNAME)){
				_nickname = PlayerPrefs.GetString(NICKNAME);
			}
			return _nickname;
		}

		set
		{
			PlayerPrefs.SetString(NICKNAME, value);
			PlayerPrefs.Save();
			_nickname = value;
		}
	}

	public string Account
	{
		get
		{
			// An empty stored account looks the same as an unloaded one, so it is read again on
			// each access.
			if(_account == string.Empty && PlayerPrefs.HasKey(ACCOUNT)){
				_account = PlayerPrefs.GetString(ACCOUNT);
			}
			return _account;
		}
		
		set
		{
			PlayerPrefs.SetString(ACCOUNT, value);
			PlayerPrefs.Save();
			_account = value;
		}
	}
	
	public string Pwd
	{
		get
		{
			if(_pwd == string.Empty && PlayerPrefs.HasKey(PWD)){
				_pwd = PlayerPrefs.GetString(PWD);
				try
				{
					// Reverses the setter: Base64 decode, unprotect with the current-user scope,
					// then UTF-8 decode.
					_pwd = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(_pwd), null, DataProtectionScope.CurrentUser));
				}
				catch (Exception)
				{
					// kept in plain text by an earlier version: used as it is and kept protected from the next login on
				}
			}
			return _pwd;
		}
		
		set
		{
			PlayerPrefs.SetString(PWD, Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser)));
			PlayerPrefs.Save();
			_pwd = value;
		}
	}

	public int CameraMode
	{
		get
		{
			// Tutorial always uses camera mode 0, whatever was saved.
			if(MatchData.CurrentMode == message.GameMode.Tutorial)
			{
				return 0;
			}

			if(PlayerPrefs.HasKey(CAMERAMODE))
			{
				return PlayerPrefs.GetInt(CAMERAMODE);
			}

			return 0;
		}

		set
		{
			PlayerPrefs.SetInt(CAMERAMODE, value);
			PlayerPrefs.Save();
		}
	}

	public bool AudioBg
	{
		get
		{
			if(PlayerPrefs.HasKey(AUDIOBG))
			{
				return PlayerPrefs.GetInt(AUDIOBG) == 1;
			}

			// Both audio switches default to on and are stored as 1 for true and 0 for false.
			return true;
		}
		
		set
		{
			PlayerPrefs.SetInt(AUDIOBG, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public bool AudioSound
	{
		get
		{
			if(PlayerPrefs.HasKey(AUDIOSOUND))
			{
				return PlayerPrefs.GetInt(AUDIOSOUND) == 1;
			}
			
			return true;
		}
		
		set
		{
			PlayerPrefs.SetInt(AUDIOSOUND, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
    public int NewGuideId
    {
        get
        {
            if (PlayerPrefs.HasKey(NEWGUIDEID))
            {
                return PlayerPrefs.GetInt(NEWGUIDEID);
            }
            return 0;
        }

        set
        {
            PlayerPrefs.SetInt(NEWGUIDEID, value);
            PlayerPrefs.Save();
        }
    }

	public int SelectRoleJob
	{
		get
		{
			if(PlayerPrefs.HasKey(SELECTROLEJOB))
			{
				return PlayerPrefs.GetInt(SELECTROLEJOB);
			}
			
			// Unlike the other int settings, role job defaults to 1.
			return 1;
		}
		
		set
		{
			PlayerPrefs.SetInt(SELECTROLEJOB, value);
			PlayerPrefs.Save();
		}
	}
}
