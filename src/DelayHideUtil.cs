/*
 * Shows the object for a given number of seconds and then deactivates it. The countdown only
 * advances while the object is active, because Update does not run otherwise.
 */
using UnityEngine;

public class DelayHideUtil : MonoBehaviour {
    private float _hidetime = 0;

    void Update () {
        if (_hidetime <= 0)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        _hidetime -= Time.deltaTime;
    }

    public void Show(float delayhide)
    {
        _hidetime = delayhide;
        gameObject.SetActive(true);
    }
}
