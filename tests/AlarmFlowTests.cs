/*
 * End-to-end check of the alarm path: a local HTTP server serves the snapshot, four alarms are
 * posted, and the test then reads CAP's received table in PostgreSQL and the in-memory alarm
 * store, expecting the smoke alarm dropped, the repeated hat alarm stored once, and every stored
 * snapshot saved as JPEG.
 */
using DotNetCore.CAP;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Npgsql;
using VelraTro.Security;
using VelraTro.Security.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace VelraTro.Hardware.SZHJ.Tests
{
    public class AlarmFlowTests
    {
        [Fact]
        public async Task PostedAlarmsAreRecordedOnceWithSnapshotAndStats()
        {
            // Each stored item must carry this PNG's lowercase hex MD5, and the store lookup below
            // uses it.
            byte[] png;
            using (Bitmap bitmap = new Bitmap(16, 12))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.SetPixel(3, 4, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            string md5 = Convert.ToHexStringLower(MD5.HashData(png));
            // A fresh channel keeps rows from earlier runs out of the LIKE filter and the store
            // lookup.
            string channel = "box-" + Guid.NewGuid().ToString("N");

            // Port 0 makes the OS pick a free port; the probe stops so HttpListener can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string imageUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            string otherHostUrl = imageUrl.Replace("127.0.0.1", "localhost");
            using HttpListener listener = new HttpListener();
            listener.Prefixes.Add(imageUrl);
            // Both names reach the same server, so the smoke alarm is excluded only because
            // localhost is not in ImageHosts.
            listener.Prefixes.Add(otherHostUrl);
            listener.Start();
            _ = ServeAsync(listener, png);

            using WebApplicationFactory<Program> factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseSetting("9XSmart:ImageHosts:0", "127.0.0.1"));
            HttpClient client = factory.CreateClient();
            // Waits until the bootstrapper's background run has finished before the first alarm is
            // posted.
            await ((BackgroundService)factory.Services.GetRequiredService<IBootstrapper>()).ExecuteTask;
            // The smoke alarm's host is not in ImageHosts: it is neither fetched nor recorded.
            foreach ((int code, int x, string url) in new[] { (1, 50, otherHostUrl), (4, 10, imageUrl), (2, 30, imageUrl), (4, 10, imageUrl) })
            {
                // Corners (x, 20) and (x + 40, 80) make a 40 by 60 box, e.g. x = 10 gives
                // Rectangle(10, 20, 40, 60).
                string json = $"{{\"deviceId\":\"{channel}\",\"type\":{code},\"imageUrl\":\"{url}\",\"leftTopX\":{x},\"leftTopY\":20,"
                    + $"\"rightBottomX\":{x + 40},\"rightBottomY\":80,\"datetime\":\"2026-12-13T10:00:00\"}}";
                HttpResponseMessage response = await client.PostAsync("/9XSmart/Update", new StringContent(json, Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            }

            List<(string name, string content)> received = new List<(string, string)>();
            await using NpgsqlConnection connection = new NpgsqlConnection(factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("Cap"));
            await connection.OpenAsync();
            await UntilAsync(async () =>
            {
                received.Clear();
                // Retries = 0: the snapshot's first 503 is retried by the download policy, not by CAP.
                using NpgsqlCommand command = new NpgsqlCommand("SELECT \"Name\", \"Content\" FROM cap.received"
                    + " WHERE \"StatusName\" = 'Succeeded' AND \"Retries\" = 0 AND \"Content\" LIKE @channel", connection);
                command.Parameters.AddWithValue("channel", "%" + channel + "%");
                using NpgsqlDataReader reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    received.Add((reader.GetString(0), reader.GetString(1)));
                }
                // Polling stops once five messages for this channel have succeeded on the first
                // try.
                return received.Count == 5;
            });

            Assert.Equal(5, received.Count);
            List<AIListItem> items = (await factory.Services.GetRequiredService<IAIHandle>().GetAsync(channel, md5)).ToList();
            // Two items: smoke is dropped and the second hat alarm is not stored again.
            Assert.Equal(2, items.Count);
            Assert.Equal(new Rectangle(10, 20, 40, 60), Assert.Single(items, i => i.Type == AIType.Hat).Location);
            Assert.Equal(new Rectangle(30, 20, 40, 60), Assert.Single(items, i => i.Type == AIType.Fire).Location);
            Assert.All(items, i => Assert.Equal(ImageFormat.Jpeg, Image.FromFile(i.ImageUrl).RawFormat));
            // NoHats is 1 although two hat alarms were posted.
            Assert.Contains(received, r => r.name == "ReceiveAIStatsBy9XSmart" && r.content.Contains("\"NoHats\":1") && r.content.Contains("\"IsFire\":true"));
        }

        private static async Task ServeAsync(HttpListener listener, byte[] image)
        {
            // The first request gets 503 and each later one gets the PNG; the loop ends only when
            // GetContextAsync fails, such as after the listener is disposed.
            for (int request = 0; ; request++)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                if (request == 0)
                {
                    context.Response.StatusCode = 503;
                }
                else
                {
                    await context.Response.OutputStream.WriteAsync(image);
                }
                context.Response.Close();
            }
        }

        private static async Task UntilAsync(Func<Task<bool>> condition)
        {
            // At most 300 polls 100 ms apart, about 30 seconds; a timeout returns quietly, leaving
            // the assertions that follow to fail.
            for (int i = 0; i < 300 && !await condition(); i++)
            {
                await Task.Delay(100);
            }
        }
    }
}
