// Stand-ins for the vehicle controllers (outside code): the types alone, since no script calls a
// member of them.
public class SmartAICar2_3 : UnityEngine.MonoBehaviour { }

public class CarControllerV2 : UnityEngine.MonoBehaviour { }
