/*
 * An empty MonoBehaviour: attached to an object, it adds no behaviour of its own.
 */
using UnityEngine;

public class GunStore_manage : MonoBehaviour {
}
