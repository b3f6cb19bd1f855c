/*
 * Declares an AssemblyCSharp class whose only member is an empty constructor.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class MenuConfirmarSalir
	{
		public MenuConfirmarSalir ()
		{
		}
	}
}
