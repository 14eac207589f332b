/*
 * Unity component holding one auto-property string, ProductID, with no logic of its own.
 */
using UnityEngine;

public class CoinsProductID : MonoBehaviour 
{
    public string ProductID
    {
        get;
        set;
    }
}
