/*
 * Moves a peg on the clothesline left at GameClothesline's speed, which is read every frame. The
 * complete flag is set by the cloth snapped onto it, and SetStartPos sends the peg back to the
 * start of the line.
 */
using UnityEngine;

public class TargetCloth : MonoBehaviour
{
    public bool complete;
    private float speed;

    private void Start()
    {
        speed = GameClothesline.Instance.speed;
        // Each peg starts with no cloth on it.
        complete = false;
    }

    private void Update()
    {
        speed = GameClothesline.Instance.speed;
        transform.position += Vector3.left * speed * Time.deltaTime;
    }

    public void SetStartPos()
    {
        transform.position = GameClothesline.Instance.startPos.position;
    }

}
