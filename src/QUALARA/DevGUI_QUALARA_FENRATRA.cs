namespace QUALARA
{
    // The steering sensitivity of the virtual buttons: the route's config sets it (<sensitive>), CarMove_FENRATRA reads it.
    public class DevGUI_QUALARA_FENRATRA
    {
        /// <summary>
        /// A single static: the last route config loaded sets it, and it is 0 until then.
        /// </summary>
        public static float Value;
    }
}
