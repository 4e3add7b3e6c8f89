/*
 * Declares an empty NgAtlas class with no members or behaviour.
 */
using UnityEngine;

public class NgAtlas
{
}
