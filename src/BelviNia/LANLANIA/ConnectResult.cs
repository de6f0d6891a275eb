/*
 * Reports a connection outcome, and an unset default value reads as SUCCESS.
 */
using UnityEngine;

namespace BelviNia.LANLANIA
{
    public enum ConnectResult
    {
        SUCCESS,
        FAIL
    }
}
