/*
 * Shows one of two children: Btn1 when normal and Btn1_p when pressed. On each press, the pressed
 * child's tween replays from its start.
 */
using UnityEngine;

public class UIButtonSpriteSkin : MonoBehaviour
{

	public GameObject Normal;
	public GameObject Down;
    UIPlayTween playtween;
	void Awake()
	{
		// Both children must exist. CheckSupport only tests Btn1_p, and a missing child throws
		// here on .gameObject.
		Normal = transform.Find("Btn1").gameObject;
		Down = transform.Find("Btn1_p").gameObject;

        playtween = Down.GetComponent<UIPlayTween>();
        if (playtween != null)
        {
            // Resetting makes every press replay the tween from the beginning, even after the
            // child was hidden.
            playtween.resetOnPlay = true;
            playtween.resetIfDisabled = true;
        }



        setNormal();

    }

	public void setNormal()
    {

        Normal.gameObject.SetActive(true);
        Down.gameObject.SetActive(false);

    }


    public void setDown()
    {
        
         Normal.gameObject.SetActive(false);
         Down.gameObject.SetActive(true);
        if (playtween != null)
        {
            playtween.Play(true);
        }

    }

    public static bool CheckSupport(Transform t)
    {

        return t.Find("Btn1_p") != null;
    }
}
