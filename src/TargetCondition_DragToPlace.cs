/*
 * Reports completion as soon as its condition is checked, with no test of its own; the start and
 * stop effects only write log messages.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TargetCondition_DragToPlace : TargetConditionBase
{
    private void Start()
    {
        // Set when the scene starts, replacing any earlier trigger value.
        effectTriggerEnum = EEffectTriggerEnum.OnTriggerEnter;
    }
    
    public override void TargetCondition()
    {
        event_TargetDone.Invoke();
    }

    public override void TargetEffects_Start()
    {
        Debug.Log("TargetEffects_Start");
    }

    public override void TargetEffects_Stop()
    {
        Debug.Log("TargetEffects_Stop");
    }
}
