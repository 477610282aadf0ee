// Stand-ins for Unity's standard assets CharacterMotor and MouseLook: only the members that the
// scripts in src/ use. They move and turn nothing.
public class CharacterMotor : UnityEngine.MonoBehaviour {
	public bool canControl = true;
}

public class MouseLook : UnityEngine.MonoBehaviour { }
