/*
 * Blinks the arrow text white, with alpha rising from 0 to 1 in a third of a second and falling
 * back.
 */
using UnityEngine;
using TMPro;

public class BlinkArrow : MonoBehaviour
{
    public TextMeshProUGUI arrow;
    void Update()
    {
        float alpha = Mathf.PingPong(Time.time * 3, 1f);
        arrow.color = new Color(1, 1, 1, alpha);
    }
}
