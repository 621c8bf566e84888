/*
 * Blinks one arrow text white, with alpha cycling from 0 to 1 and back once per second.
 */
using UnityEngine;
using TMPro;

public class BlinkRightArrow : MonoBehaviour
{
    public TextMeshProUGUI arrowText;

    void Update()
    {
        float alpha = Mathf.PingPong(Time.time * 2, 1);
        arrowText.color = new Color(1, 1, 1, alpha);
    }
}
