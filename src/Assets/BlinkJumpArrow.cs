/*
 * Blinks the jump and hint texts in step, with alpha going from 0 to 1 and back once per second.
 */
using UnityEngine;
using TMPro;

public class BlinkJumpArrow : MonoBehaviour
{
    public TextMeshProUGUI jumpText;
    public TextMeshProUGUI hintText;

    void Update()
    {
        float alpha = Mathf.PingPong(Time.time * 2, 1);
        jumpText.color = new Color(1, 1, 1, alpha);
        hintText.color = new Color(1, 1, 1, alpha);
    }
}
