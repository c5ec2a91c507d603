// Stand-in for the game's ranking server: HTTP on 127.0.0.1 at a free port, players kept in
// memory. POST OneballHandler.SaveScore {_id?, FB?, Name, Score} -> {_id};
// POST OneballHandler.LoadRanking {_id} -> {Rank, Rankings: [{_id, Name, Score, FB}]} best first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    public class RankingServer
    {
        /// <summary>A player as stored, received and sent.</summary>
        private class Player
        {
            public string _id;
            public string Name;
            public int Score;
            public string FB;
        }

        private static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { IncludeFields = true };

        private readonly List<Player> mPlayers = new List<Player>();
        private HttpListener mListener;

        public string Address { get; private set; }

        public void Start()
        {
            for (int attempt = 0; ; attempt++)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException) when (attempt < 10)
                {
                    listener.Close();
                    continue;
                }
                mListener = listener;
                Address = "http://127.0.0.1:" + port + "/";
                break;
            }
            Task.Run(Serve);
        }

        public void Stop()
        {
            mListener.Close();
        }

        private async Task Serve()
        {
            HttpListener listener = mListener;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            string answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/OneballHandler.SaveScore":
                        answer = SaveScore(Parse(body));
                        break;
                    case "/OneballHandler.LoadRanking":
                        answer = LoadRanking(Parse(body));
                        break;
                    default:
                        status = 404;
                        answer = "{\"error\":\"unknown method\"}";
                        break;
                }
            }
            catch (JsonException e)
            {
                status = 400;
                answer = JsonSerializer.Serialize(new { error = e.Message });
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static Player Parse(string body)
        {
            return JsonSerializer.Deserialize<Player>(body, sJson) ?? throw new JsonException("body is null");
        }

        private string SaveScore(Player request)
        {
            lock (mPlayers)
            {
                Player player = request._id == null ? null : mPlayers.Find(p => p._id == request._id);
                if (player == null)
                {
                    player = new Player { _id = request._id ?? Guid.NewGuid().ToString("N") };
                    mPlayers.Add(player);
                }
                player.Name = request.Name;
                player.Score = request.Score;
                player.FB = request.FB ?? player.FB ?? string.Empty;
                return JsonSerializer.Serialize(new { player._id });
            }
        }

        private string LoadRanking(Player request)
        {
            lock (mPlayers)
            {
                List<Player> rankings = mPlayers.OrderByDescending(p => p.Score).ToList();
                int rank = rankings.FindIndex(p => p._id == request._id) + 1;
                return JsonSerializer.Serialize(new { Rank = rank, Rankings = rankings }, sJson);
            }
        }
    }
}
