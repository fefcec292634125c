/*
 * Grows a flower from zero scale while it is being watered. While up is true, the scale rises by
 * upScaler per second until it reaches 1. Then the flower is pinned to full size, plays
 * FlowerComplete once and reports to GameFlower.
 */
using UnityEngine;

public class Flower : MonoBehaviour
{
    public float scaler, upScaler;
    public bool ok;
    public bool up;
    
    private void Start()
    {
        scaler = 0;
        transform.localScale = Vector3.zero;
        ok = false;
        up = false;
    }

    private void Update()
    {
        if (up)
        {
            // With upScaler 0.5 a flower needs about two seconds of watering; when up goes false
            // growth pauses, but scaler keeps its value.
            if (scaler < 1)
            {
                scaler += upScaler * Time.deltaTime;
                transform.localScale = new Vector3(scaler, scaler, 1);
            }
            else if (!ok)
            {
                transform.localScale = new Vector3(1,1,1);
                ok = true;
                GetComponent<Animation>().Play("FlowerComplete");
                GameFlower.Instance.FlowersOk();
            }
        }
    }
}
