/*
 * Represents one planting spot whose progres mirrors GameFlower's stages. SetProgres starts the
 * matching step: digging shows frames 0 to 2 of the fossa and bunch sprite lists, pouring waits
 * two seconds, and filling shows frames 3 to 6. Each step ends by calling GameFlower, which checks
 * all points before moving the stage on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeedsPoint : MonoBehaviour
{
    public Vector3 pos;
    public Image fossaGO;
    public Image bunchGO;
    public List<Sprite> fossa;
    public List<Sprite> bunch;
    /// <summary>
    /// dig holds time thresholds by frame index, and both coroutines read it, so it, fossa and
    /// bunch need at least 7 entries.
    /// </summary>
    public List<float> dig;
    public int progres;
    private int imgNum;
    private float time;
    
    private void Start()
    {
        // pos is cached once, so a later move of the point is not seen by Paddle or SeedBag.
        pos = transform.position;
        progres = 0;
        fossaGO.enabled = false;
        bunchGO.enabled = false;
    }

    public void SetProgres(int pr)
    {
        progres = pr;
        switch (pr)
        {
            case 1:
                imgNum = 0;
                StartCoroutine(DigHole());
                break;
            case 2:
                StartCoroutine(SeedPour(2f));
                break;
            case 3:
                imgNum = 3;
                StartCoroutine(FillHole());
                break;
        }
    }

    IEnumerator DigHole()
    {
        time = 0;
        while (imgNum < 3)
        {
            time += Time.deltaTime;
            // time is not reset between frames, so the thresholds must rise: with dig 0.5, 1.2 and
            // 2.0, frames show at those seconds and then HoleDug runs.
            if (time > dig[imgNum])
            {
                Play(9);
                fossaGO.enabled = true;
                fossaGO.sprite = fossa[imgNum];
                bunchGO.enabled = true;
                bunchGO.sprite = bunch[imgNum];
                imgNum++;
            }

            // Only one frame can advance per rendered frame.
            yield return new WaitForEndOfFrame();
        }

        GameFlower.Instance.HoleDug();
    }

    IEnumerator FillHole()
    {
        // time restarts at 0 here, so dig[3] to dig[6] count from the start of filling.
        time = 0;
        while (imgNum < 7)
        {
            time += Time.deltaTime;
            if (time > dig[imgNum])
            {
                // Frames 3 and 4 play clip 9, and frames 5 and 6 play clip 10.
                if (imgNum < 5)
                {
                    Play(9);
                }
                else
                    Play(10);

                fossaGO.enabled = true;
                fossaGO.sprite = fossa[imgNum];
                bunchGO.enabled = true;
                bunchGO.sprite = bunch[imgNum];
                imgNum++;
            }

            yield return new WaitForEndOfFrame();
        }

        GameFlower.Instance.HoleFilled();
    }

    IEnumerator SeedPour(float time)
    {
        yield return new WaitForSeconds(time);
        GameFlower.Instance.SeedPour();
    }

    private void Play(int id)
    {
        GameFlower.Instance.Play(id);
    }
}
