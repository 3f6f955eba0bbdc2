/*
 * Subclass of StateMachineBehaviour that declares no members and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class aa : StateMachineBehaviour {

}
