/*
 * Holds one shared ConfigManager over an XML file in the application's base directory, built once
 * when the class is first used.
 */
using System;
using BraviVel.Model.Common;

namespace BraviVel.ViewModel.Config
{
    public class ProtectAppConfig
    {
        private static readonly string ConfigPath = AppDomain.CurrentDomain.BaseDirectory + "\\BraviVelConfig.xml";
        public static readonly ConfigManager ProtectAppManager = new ConfigManager(ConfigPath);

        protected ProtectAppConfig()
        {
        }
    }
}
