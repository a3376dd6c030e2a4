/*
 * At Start, calls readyCharacter on every active object in cl; each must carry a Player component.
 */
using UnityEngine;

public class testList : MonoBehaviour {
    
    public GameObject[] cl;

	// Use this for initialization
	void Start () {
        listUpdate();
	}

    void listUpdate()
    {
        for (int i = 0; i < cl.Length; i++)
        {
            if (cl[i].activeSelf){
                cl[i].GetComponent<Player>().readyCharacter();
            }
        }
    }
}
