/*
 * Drives a tent and campfire activity from UI drag events. OnBeginDrag must run first, because it
 * records the dragged object and parses its name as a tool id. OnEndDrag and FryEndDrag then
 * compare the drop position with target objects and, by id, advance the step through flag arrays,
 * object activation and name changes. After each step the guide hand moves to the next pair of
 * GuideObjArr1 and GuideObjArr2 entries. Every drop puts the object back where it started. Frying
 * runs as a timed chain: the stone strike leads to StopStone, which leads to ChangeMeat, and then
 * Update cross-fades the meat.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Tent : MonoBehaviour
{
    /// <summary>
    /// The per-spot arrays are read in parallel with HitArr by spot index, and the completion
    /// checks read indexes 0 to 3, so each needs at least four entries. The guide arrays are read
    /// at indexes up to 9.
    /// </summary>
    public GameObject[] StickAnimArr, WhiteShadowArr,HitArr, StickAnimArr1, WhiteShadowArr1,NailsArr,
                       StickBeforeFire, PlateFryMeat, FinalFryMeat, BeforeCook, GuideObjArr1, GuideObjArr2, PropsArr;
    /// <summary>
    /// AnimCheckArr marks spots that have their first stick, and AnimCheckArr1 marks spots that
    /// also have their second.
    /// </summary>
    public bool[] AnimCheckArr, AnimCheckArr1;
    /// <summary>
    /// CurrObj, TempParent, pos and IndexVal record the dragged object and where it came from, so
    /// the end handlers can restore it.
    /// </summary>
    private GameObject CurrObj, TempParent;
    private Vector3 pos;
    private int CurrId, IndexVal;
    public GameObject OpententBtn, ParentObj, FloorMat, FinalTent, StickMeat, FryStick, BeforeFryMeat, FirePart, Plate, 
                      Step2, FinalPart, NextBtn, ArrowAnim, ArrowAnim1, StoneAnim;
    public Sprite[] NailsSpr;
    bool StartFry;
    public AudioClip[] Sounds;
    public AudioSource audio;
    void Start()
    {
        ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[0], GuideObjArr2[0], 1f);
    }
    private void Update()
    {
        // Each frame moves alpha by 0.01. Starting from 0, the meat passes 0.95 after about 96
        // frames, so the fade length depends on frame rate. Then the fried meat becomes
        // interactive and the hand moves to step 8.
        if (StartFry)
        {
            FinalFryMeat[0].GetComponent<CanvasGroup>().alpha += 0.01f;
            FinalFryMeat[1].GetComponent<CanvasGroup>().alpha += 0.01f;
            BeforeCook[0].GetComponent<CanvasGroup>().alpha -= 0.01f;
            BeforeCook[1].GetComponent<CanvasGroup>().alpha -= 0.01f;
            if (FinalFryMeat[0].GetComponent<CanvasGroup>().alpha > 0.95f)
            {
                StartFry = false;
                FinalFryMeat[0].GetComponent<CanvasGroup>().interactable = true;
                FinalFryMeat[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
                FinalFryMeat[1].GetComponent<CanvasGroup>().interactable = true;
                FinalFryMeat[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[8], GuideObjArr2[8], 1f);
            }
        }
    }
    public void OnDrag()  //Drag part
    {
        // z 100 is the distance from the camera at which the pointer is placed in world space.
        CurrObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
    }

    public void PlaySnd()
    {
        Play(2);
    }

    public void OnBeginDrag(GameObject obj)
    {
        ExtensionMethods.HideHand(ArrowAnim);
        CurrObj = obj;
        pos = CurrObj.transform.position;
        // int.Parse throws if the object's name is not an integer, so every draggable needs a
        // numeric name.
        CurrId = int.Parse(obj.name);
        IndexVal = CurrObj.transform.GetSiblingIndex();
        TempParent = CurrObj.transform.parent.gameObject;
        // While dragging, the object moves under ParentObj; the saved parent and sibling index put
        // it back afterwards.
        CurrObj.transform.SetParent(ParentObj.transform);
    }

    public void OnEndDrag() //Drag end part
    {
        // Only the first spot within 2 units is handled, because the break below ends the loop. A
        // drop 1.5 units from spot 2 and 1.8 units from spot 3 acts on spot 2 alone.
        for(int i = 0; i < HitArr.Length; i++)
        {
            float dis = Vector2.Distance(CurrObj.transform.position, HitArr[i].transform.position);
            if(dis < 2)
            {
                if (CurrId == 0)
                {
                    if (AnimCheckArr[i] == false)
                    {
                        Play(5);
                        StickAnimArr[i].gameObject.SetActive(true);
                        StickAnimArr[i].GetComponent<Animator>().Play("Anim");
                        WhiteShadowArr[i].GetComponent<Animator>().Play("Anim");
                        AnimCheckArr[i] = true;
                        if(AnimCheckArr[0] && AnimCheckArr[1] && AnimCheckArr[2] && AnimCheckArr[3])
                        {
                            ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[1], GuideObjArr2[1], 1f);
                        }
                    }
                }
                if (CurrId == 1)
                {
                    // A second stick goes in only where the first stick is already in place.
                    if(AnimCheckArr1[i] == false && AnimCheckArr[i] == true)
                    {
                        Play(5);
                        StickAnimArr1[i].gameObject.SetActive(true);
                        StickAnimArr1[i].GetComponent<Animator>().Play("Anim");
                        WhiteShadowArr1[i].GetComponent<Animator>().Play("Anim");
                        AnimCheckArr1[i] = true;
                        if (AnimCheckArr1[0] && AnimCheckArr1[1] && AnimCheckArr1[2] && AnimCheckArr1[3])
                        {
                            ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[2], GuideObjArr2[2], 1f);
                        }
                    }
                }
                if (CurrId == 2)
                {
                    // The hammer sound plays on any drop near a spot, whether or not a nail
                    // changes.
                    Play(3);
                    // A nail's name works as a state flag: "0" on a nail that shows means not yet
                    // hammered and "2" means done; a spot with no nail yet takes no blow.
                    if(NailsArr[i].activeSelf && NailsArr[i].name == "0")
                    {
                        NailsArr[i].GetComponent<Image>().sprite = NailsSpr[1];
                        NailsArr[i].name = "2";
                    }
                    if(NailsArr[0].name == "2" && NailsArr[1].name == "2" && NailsArr[2].name == "2" && NailsArr[3].name == "2")
                    {
                        // All four nails hammered unlocks the open-tent button and shows the
                        // second arrow.
                        OpententBtn.GetComponent<CanvasGroup>().interactable = true;
                        OpententBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        ArrowAnim1.SetActive(true);
                    }
                }
                if (CurrId == 3)
                {
                    Play(0);
                    // Nails appear only at spots that have the second stick.
                    if(AnimCheckArr1[i] == true)
                    {
                       NailsArr[i].SetActive(true);
                    }
                    if(NailsArr[0].activeSelf && NailsArr[1].activeSelf && NailsArr[2].activeSelf && NailsArr[3].activeSelf)
                    {
                        ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[3], GuideObjArr2[3], 1f);
                    }
                }
                // The floor mat can be placed only after the final tent is showing.
                if (CurrId == 4 && FinalTent.activeSelf)
                {
                    Play(0);
                    FloorMat.SetActive(true);
                    Step2.SetActive(true);
                    ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[6], GuideObjArr2[6], 1f);
                }
                if (CurrId == 5 || CurrId == 6)
                {
                    Play(0);
                    // Ids 5 and 6 map to StickBeforeFire entries 0 and 1, and the dropped item is
                    // hidden for good.
                    StickBeforeFire[CurrId-5].SetActive(true);
                    CurrObj.SetActive(false);
                    if(StickBeforeFire[0].activeSelf && StickBeforeFire[1].activeSelf)
                    {
                        ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[7], GuideObjArr2[7], 1f);
                    }
                }
                break;
            }
        }
        // The restore runs whether or not a target was hit, including for items hidden above.
        CurrObj.transform.SetParent(TempParent.transform);
        CurrObj.transform.SetSiblingIndex(IndexVal);
        CurrObj.transform.position = pos;
    }

    public void ShowArrow()
    {
        ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[5], GuideObjArr2[5], 1f);
    }

    public void FryEndDrag() // Fry Drag
    {
        // The first meat piece on the plate fills slot 0. The second fills slot 1, finishes the
        // scene, locks every prop and shows the next button.
        if (CurrId == 8 || CurrId == 9)
        {
            float dis = Vector2.Distance(CurrObj.transform.position, Plate.transform.position);
            if (dis < 2)
            {
                CurrObj.SetActive(false);
                if (PlateFryMeat[0].activeSelf == false)
                {
                    Play(0);
                    PlateFryMeat[0].SetActive(true);
                }
                else
                {
                    Play(4);
                    PlateFryMeat[1].SetActive(true);
                    FinalPart.SetActive(true);
                    for(int i = 0; i < PropsArr.Length; i++)
                    {
                        PropsArr[i].GetComponent<CanvasGroup>().interactable = false;
                        PropsArr[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
                    }
                    
                    NextBtn.SetActive(true);
                }
            }
        }
        else if(CurrId == 10)
        {
            // Striking the stone starts a timed chain: StopStone after 1 second lights the fire,
            // and ChangeMeat 2 seconds later starts the Update fade.
            float dis = Vector2.Distance(CurrObj.transform.position, StoneAnim.transform.position);
            if (dis < 2)
            {
                StoneAnim.SetActive(true);
                Invoke(nameof(StopStone), 1);
            }
        }
        else
        {
            // Every other id is dropped onto the stick, which swaps the raw meat for meat on the
            // stick.
            float dis = Vector2.Distance(CurrObj.transform.position, FryStick.transform.position);
            if (dis < 2)
            {
                Play(0);
                StickMeat.SetActive(true);
                BeforeFryMeat.SetActive(false);
                ExtensionMethods.arrowhandAnim(ArrowAnim, GuideObjArr1[9], GuideObjArr2[9], 1f);
            }
        }
        CurrObj.transform.SetParent(TempParent.transform);
        CurrObj.transform.SetSiblingIndex(IndexVal);
        CurrObj.transform.position = pos;
    }

    void StopStone()
    {
        Play(1);
        FirePart.SetActive(true);
        StoneAnim.SetActive(false);
        Invoke(nameof(ChangeMeat), 2);
    }

    void ChangeMeat() //Air Fry Animation
    {
        StartFry = true;
    }

    public AudioClip GetClip(int id)
    {
        return Sounds[id];
    }

    /// <summary>
    /// Sound plays through the assigned audio field, while StopSnd looks up an AudioSource on this
    /// object.
    /// </summary>
    void Play(int id)
    {
        print("---------------------------call--------------333333333333---------");
        print("---------------------------call--------------11111111111---------");
        audio.Stop();
        AudioClip clip = GetClip(id);
        audio.clip = clip;
        audio.Play();
        print("---------------------------call--------------222222222222---------");
    }

    void StopSnd()
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

}
