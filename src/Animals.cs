/*
 * Abstract Unity component that holds the stats, movement values and state list shared by derived
 * animal components, plus an empty virtual setup hook they can override.
 */
using UnityEngine;

public abstract class Animals : MonoBehaviour {
    #region Methods
    /// <summary>
    /// Empty here, so calling it on a class that doesn't override it changes nothing; Unity doesn't
    /// invoke it on its own, so some caller must.
    /// </summary>
    public virtual void SetAnimalPropertiesOnStart()
    { }
    #endregion

    #region Properties
    /// <summary>
    /// Current values start at the float default of zero until code sets them; hidden from the
    /// Inspector but still public.
    /// </summary>
    [HideInInspector]
    public float mf_EnergyAvaliable;
    [HideInInspector]
    public float mf_HungryAvaliable;
    [HideInInspector]
    public float mf_ThirstyAvaliable;
    [HideInInspector]
    public float mf_HealthAvaliable;

    /// <summary>
    /// Each maximum defaults to 10.
    /// </summary>
    [HideInInspector]
    public float mf_EnergyMax = 10f;
    [HideInInspector]
    public float mf_HungryMax = 10f;
    [HideInInspector]
    public float mf_ThirstyMax = 10f;
    [HideInInspector]
    public float mf_HealthMax = 10f;
    [HideInInspector]
    public int mi_LevelTarget = 100;
    public int mi_CharacterLevel = 1;
    public float mf_JumpHeight = 10f;
    public float mf_Gravity = 20f;
    public float mf_RunSpeed = 10f;
    public float mf_WalkSpeed = 1f;
    #endregion

    #region Enum
    /// <summary>
    /// Explicit values from 0 to 20 fix each state's integer, so casts to int stay the same even if
    /// members are reordered.
    /// </summary>
    public enum eCHARACTERSTATE
    {
        Idle = 0,
        Walking_Front = 1,
        Walking_Back = 2,
        Running = 3,
        Jumping = 4,
        DrinkingWater = 5,
        Eating = 6,
        Death = 7,
        Attack = 8,
        Howling = 9,
        Pissing = 10,
        Smelling = 11,
        Digging = 12,
        JumpAttack = 13,
        Sleeping = 14,
        GotoSleep = 15,
        WakeUP = 16,
        GoToRest = 17,
        Rest = 18,
        StandUp = 19,
        GetHit = 20
    }
    #endregion
}
