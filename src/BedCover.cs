/*
 * Steps a bed cover through three visuals on taps, but only while GameToyRoom's progres is 1; the
 * second counted tap shows the last visual and moves progres to 2, after which taps are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class BedCover : MonoBehaviour
{

    public List<GameObject> cover;
    public int complete;

    void Start()
    {
        cover[0].SetActive(true);
        cover[1].SetActive(false);
        cover[2].SetActive(false);
        complete = 0;
    }

    public void CoverPressed()
    {
        if (GameToyRoom.Instance.progres == 1)
        {
            complete++;
            switch (complete)
            {
                case 1:
                    cover[0].SetActive(false);
                    cover[1].SetActive(true);
                    break;
                case 2:
                    cover[1].SetActive(false);
                    cover[2].SetActive(true);
                    GameToyRoom.Instance.progres = 2;
                    break;
            }
            // Sound 9 plays on each accepted tap, including the finishing one.
            GameToyRoom.Instance.Play(9);
        }
    }
}
