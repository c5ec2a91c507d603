using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test from a fresh engine with the example's scenes and a ranking server, and
    /// drives the game through the example's own commands.
    /// </summary>
    public abstract class GameTestBase : IDisposable
    {
        private static readonly GameServer.RankingServer sServer = StartServer();

        /// <summary>What the game logged during the test.</summary>
        protected readonly StringWriter mLog = new StringWriter();

        protected GameTestBase()
        {
            EngineHost.Reset();
            EngineHost.Log = mLog;
            Example.Scenes.Register();
            SyreVik.Framework.WWWManager.ServerAddress = sServer.Address;
        }

        private static GameServer.RankingServer StartServer()
        {
            GameServer.RankingServer server = new GameServer.RankingServer();
            server.Start();
            return server;
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            EngineHost.Log = Console.Error;
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        protected static string Play(params string[] commands)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (string command in commands)
                {
                    Example.Program.Run(command);
                }
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }
    }
}
