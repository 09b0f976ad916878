/*
 * A serializable UnityEvent carrying one bool, so it can be set up in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ToggleEvent : UnityEvent<bool> { }
