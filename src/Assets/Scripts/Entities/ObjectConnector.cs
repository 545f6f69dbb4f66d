/*
 * Holds a mesh renderer and a list of material variations, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectConnector : MonoBehaviour
{
    public MeshRenderer baseRenderer;
    public List<Material> materialVariations = new List<Material>();
}
