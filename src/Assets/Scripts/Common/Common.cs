/*
 * Shared helpers: the server address, a coroutine that posts a request as JSON and retries after
 * asking the user, a weighted random pick, and folder creation. SendData bridges an async
 * HttpClient task into a Unity coroutine by checking it once per frame. ConnectingManager's
 * connecting state stays on for the whole exchange, including retries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 共通処理
/// </summary>
public static class Common
{
    /// <summary>
    /// サーバーのアドレス(設定: 環境変数 CATLIGHT_SERVER_URL)
    /// </summary>
    public static string ServerUrl
    {
        get
        {
            string url = System.Environment.GetEnvironmentVariable("CATLIGHT_SERVER_URL");
            // A set value always ends in exactly one slash, so appending "api" forms a clean path.
            return string.IsNullOrEmpty(url) ? "http://localhost:18080/" : url.TrimEnd('/') + "/";
        }
    }

    /// <summary>
    /// One client serves every request. Its 10 s timeout makes a stuck request fail into the retry
    /// prompt instead of waiting forever.
    /// </summary>
    private static readonly HttpClient http = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };

    /// <summary>
    /// スキーマをサーバーに送り、返ってきたJSONをコールバックに渡す
    /// 通信中は ConnectingManager を接続中にする
    /// </summary>
    public static IEnumerator SendData<T>(T request, UnityAction<string> response)
    {
        ConnectingManager connecting = ConnectingManager.connectingManager;
        connecting.ConnectingStart();

        // The body is serialized once, so every retry sends the same body.
        string body = JsonConvert.SerializeObject(request);

        while (true)
        {
            Task<string> task = Post(body);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            // A faulted task and a null result both fall through to the retry prompt. Only a real
            // reply body reaches the callback.
            if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
            {
                connecting.ConnectingEnd();
                response(task.Result);
                yield break;
            }

            // 通信失敗：再接続するか聞く
            bool? retry = null;
            // retry stays null until the dialog answers, so the coroutine waits frame by frame. An
            // answer of true loops back and posts again.
            connecting.RetryAsk(answer => retry = answer);
            while (retry == null)
            {
                yield return null;
            }

            // On refusal, the response callback is not called at all.
            if (retry == false)
            {
                connecting.ConnectingEnd();
                yield break;
            }
        }
    }

    private static async Task<string> Post(string body)
    {
        var message = new HttpRequestMessage(HttpMethod.Post, ServerUrl + "api");
        message.Content = new StringContent(body, Encoding.UTF8, "application/json");
        // User id and token are read on every post, so a retry uses the current values.
        message.Headers.Add("X-User-Id", UserManager.userdata.UserId.ToString());
        message.Headers.Add("X-Token", UserManager.userdata.Token);
        try
        {
            using (HttpResponseMessage res = await http.SendAsync(message).ConfigureAwait(false))
            {
                // Any non-success status yields null rather than the error body.
                return res.IsSuccessStatusCode ? await res.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
            }
        }
        catch (System.Exception e)
        {
            // Network errors and timeouts become null here, so the task itself completes normally.
            Debug.Log("通信エラー:" + e.Message);
            return null;
        }
    }

    /// <summary>
    /// 重みで抽選し、当たった番号を返す(当たりなしは-1)
    /// </summary>
    public static int Lottery(List<float> weights)
    {
        float total = 0;
        foreach (float w in weights)
        {
            total += w;
        }
        // An empty list or all-zero weights give -1 without drawing a random number.
        if (total <= 0)
        {
            return -1;
        }

        float point = Random.Range(0f, total);
        for (int i = 0; i < weights.Count; i++)
        {
            if (weights[i] <= 0)
            {
                continue;
            }
            // Each positive weight is subtracted in turn. For example, with {1,0,3}, total 4 and
            // point 2.5: index 0 fails and leaves 1.5, index 1 is skipped, and 1.5 < 3 picks index
            // 2.
            if (point < weights[i])
            {
                return i;
            }
            point -= weights[i];
        }
        // 端(point == total)は最後の当たり
        for (int i = weights.Count - 1; i >= 0; i--)
        {
            // For example, {1,0,3} with point 4 ends the loop with 0 left, so index 2 is returned
            // here.
            if (weights[i] > 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// フォルダがなければ作る
    /// </summary>
    public static System.IO.DirectoryInfo SafeCreateDirectory(string path)
    {
        if (System.IO.Directory.Exists(path))
        {
            // Null means the folder already existed, not that creation failed.
            return null;
        }
        return System.IO.Directory.CreateDirectory(path);
    }
}
