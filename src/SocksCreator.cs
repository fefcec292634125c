/*
 * Spawns two copies of the sock prefab for each entry in lying and drops them at random points
 * inside the rectangle spanned by the two corner transforms, at z 20 with a random spin. Both
 * copies share the pair index and the matching lying and collected sprites, and each one refers to
 * the other as its pair. collected needs at least as many entries as lying.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocksCreator : MonoBehaviour
{
    public GameObject sock;
    public Transform corrnerUpLeft;
    public Transform corrnerDownRight;
    public List<Sprite> lying;
    public List<Sprite> collected;

    void Start()
    {
        for (int i = 0; i < lying.Count; i++)
        {
            GameObject go = Instantiate(sock);
            go.transform.position = new Vector3(
                Random.Range(corrnerUpLeft.position.x, corrnerDownRight.position.x),
                Random.Range(corrnerDownRight.position.y, corrnerUpLeft.position.y),
                20);
            go.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
            go.transform.SetParent(this.transform);
            // SetParent keeps world scale by adjusting local scale, so the scale is reset to one
            // after reparenting.
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Sock sc = go.GetComponent<Sock>();
            sc.numPair = i;
            sc.lying = lying[i];
            sc.collected = collected[i];

            GameObject go2 = Instantiate(sock);
            go2.transform.position = new Vector3(
                Random.Range(corrnerUpLeft.position.x, corrnerDownRight.position.x),
                Random.Range(corrnerDownRight.position.y, corrnerUpLeft.position.y),
                20);
            go2.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
            go2.transform.SetParent(this.transform);
            go2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Sock sc2 = go2.GetComponent<Sock>();
            sc2.numPair = i;
            sc2.lying = lying[i];
            sc2.collected = collected[i];

            // The cross-links can be set only once both copies exist.
            sc.pair = go2;
            sc2.pair = go;
        }


    }
}
