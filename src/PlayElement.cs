/*
 * Holds one slot symbol's sprite and id, picked by GameManager.GetPlayElement.
 */
using UnityEngine;

public class PlayElement : MonoBehaviour {
    public Sprite sprite;
    public int id;
}
