/*
 * Only holds two GameObject references, Title and Bonus, with no behaviour.
 */
using UnityEngine;

public class BonusInfo : MonoBehaviour {

    public GameObject Title;
    public GameObject Bonus;

}
