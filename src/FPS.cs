/*
 * Shows the frame rate on the UILabel of its object, counted over half-second windows.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private const float interval = 0.5f;

    private UILabel label;
    private int frames;
    private float elapsed;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void Update()
    {
        frames++;
        elapsed += Time.deltaTime;
        if (elapsed < interval)
        {
            return;
        }
        if (label != null)
        {
            label.text = "FPS:" + Mathf.RoundToInt(frames / elapsed);
        }
        frames = 0;
        elapsed = 0;
    }
}
