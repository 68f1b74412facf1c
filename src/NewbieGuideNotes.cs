/*
 * Declares no members and holds no notification names.
 */
using UnityEngine;

public class NewbieGuideNotes
{
}
