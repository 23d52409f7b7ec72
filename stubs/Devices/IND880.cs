// Stand-in for the IND880 weighing-terminal client (IND880.Advance.APIClient): the weighing-mode
// enum, the weight event args, and a client -> terminal -> scale chain that PosCommons'
// ScaleHelpers drives. Only the members the code uses.
//
// The load on the pan is the gross weight in kg written as a number in the file named by the
// environment variable SCALE_WEIGHT_FILE (default /tmp/scale_weight), the same file the SG scale
// stand-in (stubs/native/sgscale.c) reads; a missing file reads as 0. The scale keeps its
// zero point and tare, so zero and tare change what it reports next.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using IND880.Advance.APIClient.APIServiceReference;

namespace IND880.Advance.APIClient.APIServiceReference
{
    /// <summary>
    /// Weighing mode of a scale: gross (no tare) or net (a tare is set, pushed or preset).
    /// </summary>
    public enum enumScaleWeighingMode
    {
        GrossWeighing = 0,
        NetWeighing = 1,
        /// <summary>
        /// Kept for OnLineManualDeliveryForm, which names the net mode NET (.5.cs) but also tests
        /// NET where its sibling screens test the gross mode (.3.cs btnTare_Click).
        /// </summary>
        NET = NetWeighing
    }
}

namespace IND880.Advance.APIClient.Events
{
    /// <summary>One weight reading sent to the listener.</summary>
    public class ScaleWeightDataEventArgs : EventArgs
    {
        public ScaleWeightDataEventArgs(ScaleWeightData data)
        {
            Data = data;
        }

        public ScaleWeightData Data { get; private set; }
    }
}

namespace IND880.Advance.APIClient
{
    /// <summary>A weight in kg.</summary>
    public class WeightData
    {
        public WeightData(double value)
        {
            WeightValue = value;
        }

        public double WeightValue { get; private set; }
    }

    /// <summary>A reading of the scale: weights, stability and mode at one moment.</summary>
    public class ScaleWeightData
    {
        public WeightData GrossWeight { get; set; }
        public WeightData NetWeight { get; set; }
        public WeightData TareWeight { get; set; }
        public bool WeightStable { get; set; }
        public enumScaleWeighingMode ScaleWeighingMode { get; set; }
    }

    /// <summary>The connection to the terminal (ScaleHelpers.m_Client).</summary>
    public class ScaleClient
    {
        public bool IsConnected { get; private set; }

        public ScaleTerminal Terminal { get; private set; }

        public void Connect()
        {
            if (Terminal == null)
                Terminal = new ScaleTerminal();
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }
    }

    /// <summary>The terminal, with the one scale attached to it.</summary>
    public class ScaleTerminal
    {
        public ScaleTerminal()
        {
            CurrentScale = new TerminalScale();
        }

        public TerminalScale CurrentScale { get; private set; }
    }

    /// <summary>
    /// The scale. Every read takes the load from the weight file; a reading is stable once the
    /// load has not changed for half a second. Weights are kept to the scale's 1 g step.
    /// </summary>
    public class TerminalScale
    {
        private const double StableSeconds = 0.5;

        private readonly object sync = new object();
        private readonly Stopwatch sinceChange = Stopwatch.StartNew();
        private double zeroPoint;
        private double tare;
        private double? lastRaw;

        public ScaleWeightData CurrentScaleWeight
        {
            get
            {
                lock (sync)
                {
                    double gross = Gross();
                    return new ScaleWeightData
                    {
                        GrossWeight = new WeightData(gross),
                        NetWeight = new WeightData(Math.Round(gross - tare, 3)),
                        TareWeight = new WeightData(tare),
                        WeightStable = sinceChange.Elapsed.TotalSeconds >= StableSeconds,
                        ScaleWeighingMode = Mode()
                    };
                }
            }
        }

        public WeightData GrossWeight
        {
            get { return CurrentScaleWeight.GrossWeight; }
        }

        public WeightData NetWeight
        {
            get { return CurrentScaleWeight.NetWeight; }
        }

        public enumScaleWeighingMode GetWeighingMode()
        {
            lock (sync)
                return Mode();
        }

        /// <summary>Push-button tare: what is on the pan becomes the tare; refused at or below zero.</summary>
        public bool Tare()
        {
            lock (sync)
            {
                double gross = Gross();
                if (gross <= 0)
                    return false;
                tare = gross;
                return true;
            }
        }

        /// <summary>Preset tare: the given weight becomes the tare; refused at or below zero.</summary>
        public bool PresetTare(double weight)
        {
            lock (sync)
            {
                if (weight <= 0)
                    return false;
                tare = Math.Round(weight, 3);
                return true;
            }
        }

        public void ClearTare()
        {
            lock (sync)
                tare = 0;
        }

        /// <summary>Clears the tare and takes the present load as the zero point.</summary>
        public void Zero()
        {
            lock (sync)
            {
                tare = 0;
                zeroPoint = ReadRaw() ?? lastRaw ?? 0;
            }
        }

        private enumScaleWeighingMode Mode()
        {
            return tare != 0 ? enumScaleWeighingMode.NetWeighing : enumScaleWeighingMode.GrossWeighing;
        }

        private double Gross()
        {
            double raw = ReadRaw() ?? lastRaw ?? 0;
            if (lastRaw != raw)
            {
                if (lastRaw.HasValue)
                    sinceChange.Restart();
                lastRaw = raw;
            }
            return Math.Round(raw - zeroPoint, 3);
        }

        /// <summary>
        /// The load in the weight file: 0 when there is no file, null when it cannot be read now
        /// (empty or half written), so that the last reading stands.
        /// </summary>
        private static double? ReadRaw()
        {
            string path = Environment.GetEnvironmentVariable("SCALE_WEIGHT_FILE");
            if (string.IsNullOrEmpty(path))
                path = "/tmp/scale_weight";
            if (!File.Exists(path))
                return 0;
            try
            {
                double value;
                if (double.TryParse(File.ReadAllText(path).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return Math.Round(value, 3);
            }
            catch (IOException)
            {
            }
            return null;
        }
    }
}
