/*
 * An empty marker component; a falling obstacle destroys itself when its trigger touches an object
 * carrying one.
 */
using UnityEngine;

public class meGround : MonoBehaviour {

}
