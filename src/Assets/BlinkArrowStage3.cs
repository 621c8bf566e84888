/*
 * Blinks the arrow and collect texts at the BlinkArrow rate, computing one alpha from Time.time
 * each frame so that both texts stay in step.
 */
using UnityEngine;
using TMPro;

public class BlinkArrowStage3 : MonoBehaviour
{
    public TextMeshProUGUI arrow;
    public TextMeshProUGUI collectText;
    void Update()
    {
        float alpha = Mathf.PingPong(Time.time * 3, 1f);
        arrow.color = new Color(1, 1, 1, alpha);
        collectText.color = new Color(1, 1, 1, alpha);
    }
}
