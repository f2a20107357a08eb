/*
 * Overrides nothing, so a cast runs the base evaluatenode, which does nothing.
 */
using UnityEngine;


public class TargetHandlerInteractProjectileOverallModifierDelta : TargetHandler
{
}
