/*
 * Scrolls the clothesline left each frame; once its x passes endPos it jumps back to startPos,
 * making an endless loop.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{



    private float speed;
    private float endX;

    private void Start()
    {
        speed = GameClothesline.Instance.speed;
        endX = GameClothesline.Instance.endPos.position.x;
    }

    void Update()
    {
        // The speed is read every frame so changes in GameClothesline take effect at once, while
        // endX is read only once in Start.
        speed = GameClothesline.Instance.speed;
        transform.position += Vector3.left * speed * Time.deltaTime;
        if (transform.position.x < endX)
        {
            transform.position = GameClothesline.Instance.startPos.position;
        }
    }
}
