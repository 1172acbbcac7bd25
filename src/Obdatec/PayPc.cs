/*
 * Overrides only IsSupportExit, returning false so PayManager.ShowExitPanel activates the scene's
 * ExitPanel.
 */
using UnityEngine;

namespace Obdatec
{
    class PayPc : PayBase
    {
        public override bool IsSupportExit()
        {
            return false;
        }


    }
}
