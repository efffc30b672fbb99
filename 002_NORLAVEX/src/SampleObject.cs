/*
 * Plain data holder with four settable properties and no behaviour.
 */
using System;
using UnityEngine;

public class SampleObject
{
    public string StringProperty { get; set; }
    public float FloatProperty { get; set; }
    public Guid GuidProperty { get; set; }
    public Vector3 VectorProperty { get; set; }
}
