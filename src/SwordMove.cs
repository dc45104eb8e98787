/*
 * Empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class SwordMove : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
