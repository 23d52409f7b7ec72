/*
 * Wraps an IND880 ScaleClient that connects when constructed. Listen starts a background thread
 * that polls the current scale's weight every 200 ms and hands each reading to
 * ScaleWeightReceivedEventHandler on the UI thread. Tare, preset tare, clear tare and zero act
 * directly on the terminal's current scale. When no scale is available, TareScale returns false
 * and the other operations do nothing. ReleaseResourse stops the poll loop and then disconnects,
 * and a later Listen reconnects and starts a new thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.Events;

namespace PosCommons.CommonMethod
{
    /// <summary>
    /// IND880称重终端封装: 连接终端, Listen 后每 200 ms 读一次重量并通过
    /// ScaleWeightReceivedEventHandler 送给界面; 去皮/预置皮重/清皮/清零.
    /// </summary>
    public class ScaleHelpers
    {
        private const int PollMilliseconds = 200;

        /// <summary>
        /// 终端连接; 界面经 m_Client.Terminal.CurrentScale 读重量和称重模式.
        /// </summary>
        public ScaleClient m_Client;

        /// <summary>
        /// 收到重量时调用; 界面控件在界面线程上更新.
        /// </summary>
        public EventHandler<ScaleWeightDataEventArgs> ScaleWeightReceivedEventHandler;

        /// <summary>
        /// Captured at construction. If that ran on a thread without a context, Listen tries again.
        /// </summary>
        private SynchronizationContext uiContext;
        private Thread listenThread;
        /// <summary>
        /// Volatile, so the poll thread sees the false written by ReleaseResourse on its next loop
        /// check.
        /// </summary>
        private volatile bool listening;
        /// <summary>
        /// Is 1 while a posted reading waits to be handled, otherwise 0. A slow UI therefore drops
        /// readings instead of queueing them: at 200 ms polling, a 500 ms handler sees roughly
        /// every third reading.
        /// </summary>
        private int pending;

        public ScaleHelpers()
        {
            uiContext = SynchronizationContext.Current;
            m_Client = new ScaleClient();
            m_Client.Connect();
        }

        /// <summary>
        /// 开始监听重量
        /// </summary>
        public void Listen()
        {
            if (uiContext == null)
                uiContext = SynchronizationContext.Current;
            // A second call while already listening returns here, so only one poll thread runs.
            if (listening)
                return;
            if (!m_Client.IsConnected)
                m_Client.Connect();
            listening = true;
            listenThread = new Thread(ListenLoop);
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        /// <summary>
        /// 去皮. b 为 true: 按键去皮, 秤上当前重量作皮重 (调用方传 0 或刚读到的毛重);
        /// b 为 false: 预置皮重 weight (固定去皮).
        /// </summary>
        public bool TareScale(double weight, bool b = false)
        {
            TerminalScale scale = CurrentScale();
            if (scale == null)
                return false;
            return b ? scale.Tare() : scale.PresetTare(weight);
        }

        /// <summary>
        /// 整筐称重时每录入一个商品后去皮, 同 TareScale.
        /// </summary>
        public bool TareScale2(double weight, bool b)
        {
            return TareScale(weight, b);
        }

        /// <summary>
        /// 清除皮重
        /// </summary>
        public void ClearScale()
        {
            TerminalScale scale = CurrentScale();
            if (scale != null)
                scale.ClearTare();
        }

        /// <summary>
        /// 清零 (同时清除皮重)
        /// </summary>
        public void ZeroScale()
        {
            TerminalScale scale = CurrentScale();
            if (scale != null)
                scale.Zero();
        }

        /// <summary>
        /// 停止监听并断开终端
        /// </summary>
        public void ReleaseResourse()
        {
            listening = false;
            // Waits up to 1000 ms, longer than one 200 ms sleep. The join is skipped on the poll
            // thread itself, which cannot wait for its own end.
            if (listenThread != null && listenThread != Thread.CurrentThread)
                listenThread.Join(1000);
            listenThread = null;
            m_Client.Disconnect();
        }

        private TerminalScale CurrentScale()
        {
            // Returning null here lets every scale operation become a no-op while disconnected
            // instead of touching a missing terminal.
            if (m_Client == null || !m_Client.IsConnected || m_Client.Terminal == null)
                return null;
            return m_Client.Terminal.CurrentScale;
        }

        private void ListenLoop()
        {
            while (listening)
            {
                TerminalScale scale = CurrentScale();
                if (scale != null)
                    Raise(new ScaleWeightDataEventArgs(scale.CurrentScaleWeight));
                Thread.Sleep(PollMilliseconds);
            }
        }

        /// <summary>
        /// 在界面线程上调用事件; 上一次还没处理完时跳过这次读数.
        /// </summary>
        private void Raise(ScaleWeightDataEventArgs e)
        {
            EventHandler<ScaleWeightDataEventArgs> handler = ScaleWeightReceivedEventHandler;
            // The handler is read once into a local so a later unsubscribe cannot null it
            // mid-call. CompareExchange claims the pending slot only if it was 0.
            if (handler == null || Interlocked.CompareExchange(ref pending, 1, 0) != 0)
                return;
            SendOrPostCallback call = state =>
            {
                try
                {
                    // Checked again because ReleaseResourse may have run after the post; in that
                    // case the reading is dropped.
                    if (listening)
                        handler(this, e);
                }
                finally
                {
                    // Reset in finally so a handler that throws does not block every later
                    // reading.
                    pending = 0;
                }
            };
            // Dispatch goes to the captured context first, then to the handler's owning Control
            // via BeginInvoke, and otherwise runs directly on the poll thread.
            Control owner = handler.Target as Control;
            if (uiContext != null)
                uiContext.Post(call, null);
            else if (owner != null && owner.IsHandleCreated)
                owner.BeginInvoke(call, new object[] { null });
            else
                call(null);
        }
    }
}
