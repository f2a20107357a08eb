/*
 * Water wizard that uses the base controller's behaviour unchanged.
 */
using UnityEngine;

public class WizardAIControllerWaterStandard1 : WizardAIController
{
}
