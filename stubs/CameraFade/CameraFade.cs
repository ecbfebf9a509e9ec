// Stand-in for the CameraFade script: holds the overlay colour and fades its alpha to the requested one over the frames.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public Color color = new Color(0f, 0f, 0f, 0f);

    float fromAlpha;
    float toAlpha;
    float duration;
    float passed;
    bool fading;

    public void StartFade(Color newColor, float fadeDuration)
    {
        color = new Color(newColor.r, newColor.g, newColor.b, color.a);
        fromAlpha = color.a;
        toAlpha = newColor.a;
        duration = fadeDuration;
        passed = 0f;
        fading = true;
    }

    void Update()
    {
        if (!fading)
            return;
        passed += Time.deltaTime;
        float ratio = duration > 0f ? Mathf.Clamp01(passed / duration) : 1f;
        color.a = Mathf.Lerp(fromAlpha, toAlpha, ratio);
        if (ratio >= 1f)
            fading = false;
    }
}
