/*
 * Controls the toy box. Start shows the closed door, OpenBox shows the opened door and every toy
 * already placed, and CloseBox reverses both. AddToyToBox records a placed toy, parents it under
 * the closed-door object and closes the box 0.6 s later, so toys in the box are hidden whenever it
 * is shut. Awake keeps the first instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointToy : MonoBehaviour
{
    private static PointToy _instance;
    public static PointToy Instance
    {
        get { return _instance; }
    }

    public GameObject clothedDoor;
    public GameObject openedDoor;
    public List<GameObject> toyInBox;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Both doors need an Image component, or these lines throw.
    /// </summary>
    void Start()
    {
        clothedDoor.GetComponent<Image>().enabled = true;
        openedDoor.GetComponent<Image>().enabled = false;
    }

    public void OpenBox()
    {
        clothedDoor.GetComponent<Image>().enabled = false;
        openedDoor.GetComponent<Image>().enabled = true;
        // Only toys in toyInBox are shown, so a toy becomes visible here only after AddToyToBox
        // has added it.
        for (int i = 0; i < toyInBox.Count; i++)
        {
            toyInBox[i].GetComponent<Image>().enabled = true;
        }
    }

    public void CloseBox()
    {
        clothedDoor.GetComponent<Image>().enabled = true;
        openedDoor.GetComponent<Image>().enabled = false;
        for (int i = 0; i < toyInBox.Count; i++)
        {
            toyInBox[i].GetComponent<Image>().enabled = false;
        }
    }

    public void AddToyToBox(GameObject go)
    {
        // The list is not checked for duplicates, so the same toy added twice is simply toggled
        // twice.
        toyInBox.Add(go);
        // Parenting under the closed door ties the toy to that object.
        go.transform.SetParent(clothedDoor.transform);

        StartCoroutine(DelayCloseBox(0.6f));
    }

    IEnumerator DelayCloseBox(float time)
    {
        yield return new WaitForSeconds(time);
        CloseBox();
    }
}
