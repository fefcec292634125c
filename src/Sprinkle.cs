/*
 * Runs the watering can for the last stage. Drag start arms it, starts the water particles, tilts
 * the spout child 60 degrees and loops clip 0. During the drag it moves only sideways. Each flower
 * whose x is within flowerDistance gets up true and grows, and the others get false. Release plays
 * clip 1 once without looping, stops the water, clears every flower's up and sends the can home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sprinkle : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public List<Flower> flowers;
    public int stateSprinkle;
    public float flowerDistance;
    public float speed;
    public ParticleSystem water;
    public Transform sprinkle;
    public AudioClip[] Sounds;
    private Vector3 startPos;
    private Animation anim;

    private void Awake()
    {
        anim = GetComponent<Animation>();
    }

    private void Start()
    {
        startPos = transform.position;
        // This holds the same list object as GameFlower, so FlowersOk sees the flowers grown here.
        flowers = GameFlower.Instance.flowers;
        water.Stop();
    }

    public void EnterScene()
    {
        anim.Play("SprinkleEnterScene");
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        stateSprinkle = 1;
        water.Play();
        // The tilt applies to the child sprinkle transform, not to this object.
        sprinkle.localRotation = Quaternion.Euler(0,0,60);
        Play(0, true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (stateSprinkle == 1)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            pos.z = transform.position.z;

            // y stays fixed, so the can slides along the row of flowers.
            pos.y = transform.position.y;
            transform.position = pos;
            for (int i = 0; i < flowers.Count; i++)
            {
                // With flowerDistance 0.5 and the can at x 2.3, a flower at x 2.0 is 0.3 away and
                // grows, while one at 2.9 is 0.6 away and pauses.
                if (Mathf.Abs(pos.x - flowers[i].transform.position.x) < flowerDistance)
                {
                    flowers[i].up = true;
                }
                else
                {
                   flowers[i].up = false;
                }
            }
            
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Play(1,false);
        water.Stop();
        sprinkle.localRotation = Quaternion.Euler(0, 0, 0);
        for (int i = 0; i < flowers.Count; i++)
        {
            // Flowers stop growing on release but keep their progress, because Flower keeps its
            // scaler.
            flowers[i].up = false;
        }

        if (stateSprinkle == 1)
        {
            StartCoroutine(MoveTo(startPos));
        }
        stateSprinkle = 0;
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }

        transform.position = pos;
    }

    private void Play(int id, bool loop)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().loop = loop;
            var clip = Sounds[id];
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }
}
