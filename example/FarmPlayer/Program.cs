/*
 * Runs the farm from the console. An optional first argument names a JSON state file that becomes
 * the host, and after the farm is built each stdin line is one command to wait, show or send a
 * message.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 启动：读宿主状态文件（没有就是没有宿主），跑到农场出现，然后一行一行执行：
/// "物体 方法 [整数]" 点击，"wait 秒数" 运行，"show [物体]" 查看
/// </summary>
public class Program {

    static void Main(string[] args) {
        if (args.Length > 0) {
            // Without an argument, currentActivity stays null. The scripts' GetStatic then gives
            // null, and each of their host calls throws, which the scripts catch and log.
            com.unity3d.player.UnityPlayer.currentActivity = new com.ym.game.MainActivity(File.ReadAllText(args[0]));
        }
        FarmScene.start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) {
                continue;
            }
            bool show = words[0] == "show";
            // Only active objects are found, so hidden popups cannot take messages. For "wait 2",
            // an object named wait is looked up but not used.
            GameObject target = words.Length > 1 ? GameObject.Find(words[show ? 1 : 0]) : null;
            int arg = 0;
            // The invariant culture makes "0.5" parse in any locale. "wait 2.5" runs 25 frames.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
                Engine.run(seconds);
            } else if (show && words.Length == 1) {
                Engine.all.FindAll(go => go.transform.parent == null && go.activeSelf).ForEach(go => print(go, ""));
            } else if (show && words.Length == 2 && target != null) {
                print(target, "");
            } else if (!show && target != null && words.Length <= 3 && (words.Length == 2 || int.TryParse(words[2], out arg))) {
                target.SendMessage(words[1], words.Length == 3 ? arg : null);
                // One 0.1 s frame afterwards lets pending Start calls, coroutine steps and
                // destroys take place.
                Engine.run(0.1f);
            } else {
                Console.WriteLine("不认识这一行（或找不到物体）: " + line);
            }
        }
    }

    //一行一个物体，带文字、填充和图片
    private static void print(GameObject go, string indent) {
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (text != null) {
            line += " text=\"" + text.text + "\"";
        }
        if (image != null) {
            line += " fill=" + image.fillAmount;
        }
        if (sprite != null && sprite.sprite != null) {
            line += " sprite=" + sprite.sprite.name;
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).gameObject.activeSelf) {
                print(go.transform.GetChild(i).gameObject, indent + "  ");
            }
        }
    }
}
