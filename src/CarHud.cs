/*
 * Resizes the vehicle health bar so its width tracks current health as a fraction of maximum
 * health.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarHud : MonoBehaviour
{
    public Image imgHP;

    public void setCarHP(float curh, float maxh)
    {
        float r = curh / maxh;
        Vector2 vec = imgHP.rectTransform.sizeDelta;
        // The full bar is 300 units wide, so 45 of 60 health gives a ratio of 0.75 and a width of
        // 225; maxh must be nonzero.
        vec.x = 300.0f * r;
        imgHP.rectTransform.sizeDelta = vec;
    }
}
