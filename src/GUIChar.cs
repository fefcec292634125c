/*
 * Pressing the character plays its default Animation, and SavePrincess stores the chosen id in
 * PlayerPrefs under PrincessId.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIChar : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Animation>().Play();
    }

    public void SavePrincess(int id)
    {
        PlayerPrefs.SetInt("PrincessId", id);
    }
}
