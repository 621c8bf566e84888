/*
 * Sets the horizontal velocity each frame from the A and D keys while keeping the vertical
 * velocity, so gravity keeps acting.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        float move = 0;

        if (Input.GetKey(KeyCode.A))
            move = -1;

        // D is checked second, so holding both keys moves the player right.
        if (Input.GetKey(KeyCode.D))
            move = 1;

        rb.velocity = new Vector2(move * speed, rb.velocity.y);
    }
}
