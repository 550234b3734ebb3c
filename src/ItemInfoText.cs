/*
 * Unity component that stores a public Info string, serialized and editable in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoText : MonoBehaviour {
    private void Start() { }
    public String Info;
}
