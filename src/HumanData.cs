/*
 * Two integer human ids, and a state machine holding untyped userInfo.
 */
using UnityEngine;

public class HumanId
{
    public const int Foreman = 1;
    public const int NPC = 2;
}

public class HumanData : EducationAnimation.StateMachine
{
    public object userInfo
    {
        get;
        set;
    }
}
