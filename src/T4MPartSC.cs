/// <summary>
/// Empty Unity MonoBehaviour that declares no fields and no behaviour.
/// </summary>
public class T4MPartSC: UnityEngine.MonoBehaviour{
}
