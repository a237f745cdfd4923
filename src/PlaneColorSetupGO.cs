/*
 * Lets a scene object carry a PlaneColorSetup that is serialized with it.
 */
using UnityEngine;

public class PlaneColorSetupGO : MonoBehaviour 
{
    public PlaneColorSetup cSetup;
}
