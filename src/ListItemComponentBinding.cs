using UnityEngine;

// Binds the components of one list item to its entry in a data-binding context; the path is
// "<list>.<item key>".
public class ListItemComponentBinding : MonoBehaviour
{
	public string path;
}
