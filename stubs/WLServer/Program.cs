// Working replacement for the cross-promotion (WL) server, which can't be had; its argument is the port.
using System.Net;
using System.Text.Json;
using System.Xml;

string wl = Path.Combine(AppContext.BaseDirectory, "wl");
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://*:" + args[0] + "/");
listener.Start();
Console.WriteLine("WL server on port " + args[0]);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string file = Path.Combine(wl, Path.GetFileName(context.Request.Url.AbsolutePath));
    byte[] body = [];
    if (context.Request.HttpMethod == "POST")
    {
        // rc 0 with the package's list when its id differs from the game's, 1 when the same, 2 when there is none.
        JsonElement ask = JsonDocument.Parse(context.Request.InputStream).RootElement;
        file = Path.Combine(wl, Path.GetFileName(ask.GetProperty("PackageName").GetString()) + ".xml");
        int rc = 2;
        string data = "";
        if (File.Exists(file))
        {
            XmlDocument list = new XmlDocument();
            list.Load(file);
            rc = list.SelectSingleNode("game/id").InnerText == ask.GetProperty("AdsWLVersion").GetString() ? 1 : 0;
            data = rc == 0 ? list.OuterXml : "";
        }
        body = JsonSerializer.SerializeToUtf8Bytes(new { rc, msg = new[] { "new list", "up to date", "no list" }[rc], data });
    }
    else if (File.Exists(file)) body = File.ReadAllBytes(file);
    else context.Response.StatusCode = 404;
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}
