/*
 * A popup that adds nothing to PopupBase and inherits all its behavior.
 */
using UnityEngine;

public class PopupBack : PopupBase
{
	
}
