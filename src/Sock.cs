using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One sock of a pair: dragged, and released close enough to its twin it collects the pair.
/// </summary>
[RequireComponent(typeof(Image))]
public class Sock : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public int numPair;
    public Sprite lying;
    public Sprite collected;
    public GameObject pair;

    bool complete;

    void Start()
    {
        GetComponent<Image>().sprite = lying;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (complete)
        {
            return;
        }
        Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        pos.z = transform.position.z;
        transform.position = pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (complete)
        {
            return;
        }
        if (Vector3.Distance(transform.position, pair.transform.position) < GameSocks.Instance.distance)
        {
            complete = true;
            transform.position = pair.transform.position;
            GetComponent<Image>().sprite = collected;
            pair.SetActive(false);
            GameSocks.Instance.PairCompleted(numPair);
        }
    }
}
