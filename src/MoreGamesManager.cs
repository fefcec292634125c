using UnityEngine;

public class MoreGamesManager : MonoBehaviour {
}
