/*
 * Holds a single registered Image that shows either an open or a closed sprite, and it starts
 * closed. A switch whose sprite is unassigned leaves the current sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupCloth : MonoBehaviour
{
    //singleton
    #region
    private static CupCloth _instance;

    public static CupCloth Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // img is fetched on every instance, including ones that do not become the singleton, so
        // each can swap its own sprite in Start.
        img = GetComponent<Image>();
    }
    #endregion

    public Image img;
    public Sprite OpenSprite, ClosedSprite;

    private void Start()
    {
        SwitchToClosed();
    }

    public void SwitchToOpen()
    {
        if (OpenSprite != null)
        {
            img.sprite = OpenSprite;
        }
    }

    public void SwitchToClosed()
    {
        if (ClosedSprite != null)
        {
            img.sprite = ClosedSprite;
        }
    }


}
