/*
 * A drop target. When the engine reports that something entered its trigger and the trigger kind
 * is OnTriggerEnter, it starts its effects and checks its condition, which raises event_TargetDone
 * when met; leaving the trigger stops the effects.
 */
using UnityEngine;
using UnityEngine.Events;

public enum EEffectTriggerEnum
{
    OnTriggerEnter
}

public abstract class TargetConditionBase : MonoBehaviour
{
    public EEffectTriggerEnum effectTriggerEnum;
    public UnityEvent event_TargetDone = new UnityEvent();

    public abstract void TargetCondition();
    public abstract void TargetEffects_Start();
    public abstract void TargetEffects_Stop();

    private void OnTriggerEnter(Collider other)
    {
        if (effectTriggerEnum == EEffectTriggerEnum.OnTriggerEnter)
        {
            TargetEffects_Start();
            TargetCondition();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        TargetEffects_Stop();
    }
}
