/*
 * On each enable, moves the mage to this object's transform through MageController.
 */
using UnityEngine;

public class MageInstanceParent : MonoBehaviour
{
	void OnEnable() {
			MageController.MoveMageTo(transform);
	}
}
