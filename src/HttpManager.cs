/*
 * A singleton component, created on first access and kept across scene loads, runs queued WWW
 * requests one at a time in a coroutine and shows a loading message while they run. Callers Push
 * requests and then call Excute. Download dequeues each request, builds its WWW, records its start
 * time, waits for it and passes it to the success or error callback. When the queue is empty it
 * fires OnAllFinish once. While a request runs, Update fails it with "time out" after TIME_OUT
 * seconds, then Dispose stops the coroutine and drops the queue and handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class HttpManager : MonoBehaviour, IDisposable {
    static HttpManager _instance;
    public const float TIME_OUT = 5;//下载超时时间 5秒
    public delegate void HttpDelegate(WWW www);//下载HOOK函数
    public delegate void HttpErrorDelegate(string error); //失败HOOK函数

    public delegate void HttpFinishDelegate();

    public event HttpFinishDelegate OnAllFinish;
    /// <summary>
    /// Set again for each request in Download and read by Update, so the timeout counts from the
    /// start of the current request.
    /// </summary>
    public DateTime timestart { get; set; }
    Queue<Request> requests;//请求队列
    WWW _www;
    /// <summary>
    /// Holds the request in flight so Update can call its error callback when it times out.
    /// </summary>
    Request _req;
    /// <summary>
    /// Stops Excute from starting a second Download while one is running.
    /// </summary>
    bool isHttping = false;

    //计算超时
    TimeOut timeout;

    public static HttpManager Instance {
        get {
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "HttpManager";
                // AddComponent runs Awake at once, so the queue and timer exist before the
                // instance is returned.
                _instance = go.AddComponent<HttpManager>();
                GameObject.DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private void Awake() {
        requests = new Queue<Request>();
        this.timeout = new TimeOut();
    }

    void Destroy() {
        Dispose();
        _instance = null;
    }

    public void Dispose() {
        // The coroutine is stopped before the WWW is disposed, so Download never reads a disposed
        // object. Queued requests are cleared without any callback.
        StopAllCoroutines();
        isHttping = false;
        if (_www != null) {
            _www.Dispose();
            _www = null;
            Debuger.Log("---->>> 连接超时 ********  Dispose  ", Debuger.kLogLine);
        }

        requests.Clear();
        OnAllFinish = null;
    }
	void Update(){
		//防止超时
		if (isHttping == false) {
			// Turns Update off while idle; Download turns it back on.
			this.enabled = false;
		}

		// This compares wall-clock time since timestart, not download progress. A request that
		// started 5.2 s ago gives 5.2 > 5 and times out even if it is still receiving data.
		if (this._www != null && this.timeout.CheckTimeout(timestart)) {// 超时计时
			if (this._req != null) {
				this._req.error_del("time out");
			}
			Dispose();
			Singleton<UIManager>.Instance.MsgUI.HideLoading();	
		} 
	}

	//添加请求
	public void Push(Request req) {
		requests.Enqueue(req);

	}

	//开始请求
	public void Excute() {
		if (isHttping) {
			Debuger.Log("aleady downloading...");
			return;
		}
		Singleton<UIManager>.Instance.MsgUI.ShowLoading("正在连接 ...");
		StartCoroutine("Download");

	}

	IEnumerator Download() {
		if (requests.Count == 0) {
			Debuger.Log("no requests");
			yield return null;
		}
		isHttping = true;
		this.enabled = true;
		// Requests pushed while this loop runs are handled in the same batch.
		while (requests.Count > 0) {
			Request req = requests.Dequeue();
			_req = req;
			_www = req.MakeWWw();
			timestart = DateTime.Now;
			yield return _www;
			// A non-empty error string sends the WWW only to error_del; otherwise only del
			// receives it.
			if (!string.IsNullOrEmpty(_www.error)) {
				req.error_del(_www.error);
			} else {

				req.del(_www);
			}
			_www.Dispose();
		}
		//加载结束
		Singleton<UIManager>.Instance.MsgUI.HideLoading();

		if (OnAllFinish != null) {
			OnAllFinish();
			// Handlers are dropped after one batch, so they must be added again before the next
			// Excute.
			OnAllFinish = null;
		}
		isHttping = false;
		this.enabled = false;
	}


	public class Request {
		public string url;

		public HttpDelegate del;
		public HttpErrorDelegate error_del;
		public WWWForm form;
		public byte[] bytes;
		public Dictionary<string, string> header;
		public Request(string url, HttpDelegate del, HttpErrorDelegate error_del) {
			this.url = url;
			this.del = del;
			this.error_del = error_del;
		}
		public Request(string url, HttpDelegate del, HttpErrorDelegate error_del, WWWForm form)
			: this(url, del, error_del) {
			this.form = form;
		}

		public Request(string url, HttpDelegate del, HttpErrorDelegate error_del, byte[] bytes) : this(url, del, error_del) {
			this.bytes = bytes;
		}

		public Request(string url, HttpDelegate del, HttpErrorDelegate error_del, byte[] bytes, Dictionary<string, string> header)
			: this(url, del, error_del, bytes) {
			this.header = header;
		}

		/// <summary>
		/// Precedence is header, then bytes, then form, then a plain GET. A form is ignored when
		/// bytes or a header are set.
		/// </summary>
		public WWW MakeWWw() {
			if (header != null) {
				return new WWW(url, bytes, header);
			} else if (bytes != null) {
				return new WWW(url, bytes);
			} else if (form != null) {
				return new WWW(url, form);
			} else {
				return new WWW(url);
			}
		}

	}


	class TimeOut {
		private float beforProgress = 0;
		private float beforTime;
		public TimeOut() {
		}
		public bool CheckTimeout(float progress) {
			float ct = Time.time;
			if (ct - this.beforTime > TIME_OUT) {
				return true;
			} else {
				if (this.beforProgress != progress) {
					this.beforProgress = progress;
					this.beforTime = ct;
				}
			}
			return false;
		}

		public bool CheckTimeout(DateTime timestart) {
			bool istimeout = false;
			TimeSpan span = DateTime.Now - timestart;
			double S = span.TotalSeconds;
			if (S > TIME_OUT) {
				istimeout = true;
			}
			return istimeout;
		}
	}
}
