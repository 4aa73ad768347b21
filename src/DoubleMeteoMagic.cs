/*
 * Adds nothing, so all its behavior comes from MultiShapeMagic.
 */
using UnityEngine;

public class DoubleMeteoMagic : MultiShapeMagic {

}
