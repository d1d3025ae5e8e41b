/*
 * Entry point: forwards the command-line arguments unchanged to SYVATO_App.Main on an STA thread.
 */
using System;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        GalviDex.SYVATO.SYVATO_App.Main(args);
    }
}
