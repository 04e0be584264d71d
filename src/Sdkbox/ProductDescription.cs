/*
 * Serializable product entry holding a name, an id and whether it is consumable.
 */
using System;
using UnityEngine;

namespace Sdkbox
{
    [System.Serializable]
    public struct ProductDescription
    {
        public string name;
        public string id;
        public bool consumable;
    }
}
