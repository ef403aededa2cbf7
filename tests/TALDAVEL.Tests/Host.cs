/*
 * Takes on two host duties for the tests. It closes the modal message boxes that the code under
 * test opens and collects their texts, and it points the windir variable at a fresh folder that
 * the calling test must delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// 测试共用 Application.OpenForms、当前目录与 windir，不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALDAVEL.Tests
{
    /// <summary>
    /// 测试中代为宿主的部分
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Mono 下 MessageBox.Show 是模态的：由 WinForms 定时器关闭它，并记下其文本
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            // The WinForms timer ticks on this thread only while a message loop runs, which the
            // modal box supplies. Every 100 ms it closes each open form that has the private text
            // field.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The open forms are copied into a list first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            texts.Add((string)text.GetValue(form));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            // Texts are listed in the order the boxes were closed, and an action that shows no box
            // gives an empty list. Disposing the timer at the end of the using block stops further
            // ticks.
            return texts;
        }

        /// <summary>
        /// 把 windir（授权戳文件所在目录）指向一个新的临时目录
        /// </summary>
        public static string NewWindir()
        {
            // A random name under the temp folder gives each call its own directory.
            string windir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(windir);
            Environment.SetEnvironmentVariable("windir", windir);
            return windir;
        }
    }
}
