/*
 * PC cash back end that keeps every default from CashBase, so all cash calls do nothing.
 */
using UnityEngine;

namespace Obdatec
{
    internal class CashPc : CashBase
    {
        public override void init()
        {
        }
    }
}
