namespace FENRATRA
{
    // Gives how long (seconds) Http_FENRATRA keeps a successful request on screen before it reports it done.
    public delegate float D_CheckWait();
}
