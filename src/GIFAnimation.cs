using UnityEngine;
using UnityEngine.UI;


public class GIFAnimation : MonoBehaviour
{
    public Sprite[] Sprites;
    public float Speed = 0.100f;

    Image img;
    float timer;
    int frame = 0;

    void Start()
    {
        img = GetComponent<Image>();
    }
    void FixedUpdate()
    {
        // The timer restarts at 0, so any time over Speed is dropped.
        timer += Time.deltaTime;
        if (timer >= Speed)
        {

            timer = 0;

            if (frame < Sprites.Length - 1)
            {

                frame++;
                img.sprite = Sprites[frame];
            }
            else
            {

                // -1 makes the next tick show Sprites[0], so the last frame stays up for two
                // ticks. With no sprites, frame stays -1 and nothing is indexed.
                frame = -1;
            }
        }
    }
}
