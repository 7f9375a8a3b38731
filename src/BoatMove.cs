/*
 * Holds a position list and an index; its FixedUpdate is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoatMove : MonoBehaviour {

    public List<Vector3> BoatMoveList;
    public int i;

    void FixedUpdate(){
         
    }

}
