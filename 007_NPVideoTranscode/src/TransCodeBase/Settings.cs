namespace TransCodeBase.Settings
{
    // The main window names this namespace; no class of it is used.
}
