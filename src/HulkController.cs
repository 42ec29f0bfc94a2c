using UnityEngine;

/// <summary>
/// The boss whose fists and farts fly the way it faces; the bullets read its transform's
/// localScale.x for that.
/// </summary>
public class HulkController : MonoBehaviour {
}
