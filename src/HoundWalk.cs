using System.Collections; //<--- This is the code that allows me to use enumerators.
using UnityEngine;

/// <summary>
/// Animator state behaviour with no overrides, so it adds nothing to the Walk state.
/// </summary>
public class HoundWalk : StateMachineBehaviour
{
    

}
