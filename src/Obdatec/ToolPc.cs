/*
 * Non-Android tool helper that inherits only ToolBase's no-ops.
 */
using UnityEngine;

namespace Obdatec
{
	internal class ToolPc : ToolBase
	{
	}
}
