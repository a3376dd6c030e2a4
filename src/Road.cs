/*
 * Plain data for a road piece: start and end positions and the zl array.
 */
using UnityEngine;

public class Road : MonoBehaviour {
    public Vector3 startPos;
    public Vector3 endPos;
    public GameObject[] zl;
}
