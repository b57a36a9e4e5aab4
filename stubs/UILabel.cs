// Stand-in for NGUI's UILabel (outside UI library): the text that the scripts set; a disabled
// label is not shown.
public class UILabel : UnityEngine.MonoBehaviour
{
	public string text;
}
