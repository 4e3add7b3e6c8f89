/*
 * Holds a GameObject list and a float; Start, Update and syn_jin_text have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynUIShow : MonoBehaviour
{
    List<GameObject> jinbi_text_list;
    float syn_delta_tmp;
	// Initialization
	void Start () {
	}
	
	// Executed every frame
	void Update () {
	}
    void syn_jin_text(){

    }
}
