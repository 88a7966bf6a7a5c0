/*
 * UI helpers: clamping points, reparenting, colours, position labels and icons, and clearing
 * children.
 */
using UnityEngine;

public class UIUtil {

	public static Vector3 ClampPoint(Vector3 center,Vector3 pos,float radius) {
		Vector3 d = pos - center;
		if (d.magnitude <= radius) return pos;
		// Center (0,0,0), pos (3,4,0), radius 2.5: the length is 5, so the result is (1.5,2,0).
		return center + d.normalized * radius;
	}

    public static GameObject AddChild(Transform parent, GameObject go,bool needResetTransform = true)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent;
            if (needResetTransform)
            {
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
            }
            else
            {
                t.localPosition = Vector3.zero;
                // After reparenting, the world rotation and world scale are copied into the local
                // values.
                t.localRotation = t.rotation;
                t.localScale = t.lossyScale;
            }
            // The child takes the parent's layer.
            go.layer = parent.gameObject.layer;
        }
        return go;
    }

    //网络连接质量 0 1 2
    public static Color NetStatColor0 = new Color(103 / 256f, 230 / 256f, 0 / 256f, 256 / 256f);
	/// <summary>
	/// Components are divided by 256, so 256 gives alpha 1.
	/// </summary>
	public static Color NetStatColor1 = new Color(233 / 256f, 208 / 256f, 0 / 256f, 256 / 256f);
	public static Color NetStatColor2 = new Color(225 / 256f, 32 / 256f, 0 / 256f, 256 / 256f);

    //获取人物平行显示头像
	public static Texture GetIcon(int playerid) {
		var pos = Singleton<MatchData>.Instance.GetPosNum(playerid);
		// The icon path ends with the position number, for example "UI/icon/player2".
		return Singleton<ResMgr>.Instance.GetObj("UI/icon/player" + (pos)) as Texture;
	}

	public static void SelectBtn(Transform t, bool selected) {
		t.Find("checked").gameObject.SetActive(selected);
	}

	static string[] POSNAMES = new string[] { "GK", "FW", "MF", "DF" };

	public static string GetPosName(int playerid) {
		int pos = Singleton<MatchData>.Instance.GetPosNum(playerid);
		// GetPosNum must return 0 to 3, or the index throws.
		return POSNAMES[pos];
	}

	public static string GetPosSprite(int playerid) {
		int pos = Singleton<MatchData>.Instance.GetPosNum(playerid);
		// Position 2 gives "position02".
		return "position0" + pos;
	}


	public static void CleanChild(Transform Trans) {
		for (int i = 0; i < Trans.childCount; i++) {
			// Destroy takes effect later, so childCount stays fixed while the loop runs.
			GameObject.Destroy(Trans.GetChild(i).gameObject);
		}
	}
}
