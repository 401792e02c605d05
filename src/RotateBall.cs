/*
 * Spins its object each frame about the local X axis when axis is set, otherwise about Y, at
 * addAmount degrees per second starting from its initial angles.
 */
using UnityEngine;

public class RotateBall : MonoBehaviour
{
    public float addAmount;
    public bool axis = false;

    Vector3 eular;

	void Start ()
    {
        eular = transform.localEulerAngles;
	}
	
	void Update ()
    {
        if (axis)
        {
            eular.x += addAmount * Time.deltaTime;
        }
        else
        {
            eular.y += addAmount * Time.deltaTime;
        }

        transform.localEulerAngles = eular;
	}
}
