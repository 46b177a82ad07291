/*
 * Holds one static game Camera reference that any code can read or replace.
 */
using UnityEngine;

namespace FENRATRA
{
    public class CamMgr_FENRATRA
    {
        public static Camera Game { get; set; }
    }
}
