/*
 * Non-Android analytics helper that inherits TjBase's no-ops unchanged.
 */
using UnityEngine;

namespace Obdatec
{
	internal class TjPc : TjBase
	{
		
	}
}
