/*
 * Declares a private delegate type on the delivery form that takes one byte array and returns
 * nothing.
 */
using MainProject;
using Microsoft.Win32;
using PosCommons.Moudule;
using PrintTemplate;
using System;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class ManualDelivery : PosCommons.Moudule.BaseForm
    {
        private delegate void handleShowWeight(Byte[] bytes_weight);
    }
}
