/*
 * Declares an MScene subtype that adds no members of its own.
 */
using UnityEngine;

public class MPopup : MScene {
}
