/*
 * Runs the game without a window, driven by standard input. It registers the scenes, loads scene 0
 * and steps frames until scene 1 is up. It then splits each input line into words and dispatches
 * the click, wait, send and show commands. send reaches public methods and properties by
 * reflection, turning words into parameter values, numbers, enum names or named GameObjects and
 * components. show lists the active text meshes, renderers, sprites and buttons with their alpha.
 * After a click or a send, one fixed step is run before the next line is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Unity's part: loads the logo scene, runs the frame loop until the configurator is up, then
/// delivers the commands read from standard input, one a line (click, wait, send, show, quit).
/// </summary>
public static class Program
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Scenes.Register();
        Player.LoadScene(0);
        // The start: the logo plays and fades, scene 1 loads and its welcome screen fades in.
        for (int i = 0; Application.loadedLevel == 0 && i < 1800; i++) Player.Step(Player.FixedStep);
        // Runs 1.5 more, in the same unit that a wait command passes to Player.Run.
        Player.Run(1.5f);

        // Stays false when the input is empty, or when quit comes before any other non-blank line;
        // in that case Show's listing is printed at the end instead.
        bool l_bAnyCommand = false;
        string l_oLine;
        while ((l_oLine = Console.ReadLine()) != null)
        {
            // Splits on whitespace but keeps a double-quoted run as one word without its quotes:
            // send Title text "Hello world" gives send, Title, text and Hello world. An unclosed
            // quote falls to the \S+ branch, which keeps the quote character in the word.
            List<string> l_oWords = Regex.Matches(l_oLine, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            if (l_oWords.Count == 0) continue;
            if (l_oWords[0] == "quit") break;
            l_bAnyCommand = true;
            Execute(l_oWords);
        }
        if (!l_bAnyCommand) Show();
    }

    static void Execute(List<string> a_oWords)
    {
        // Each case checks its word count in a when clause. A known verb with the wrong count
        // matches no case and falls through to the unknown-command message, just as an unknown
        // verb does.
        switch (a_oWords[0])
        {
            case "click" when a_oWords.Count == 2:
                gkButton l_rButton = Find(a_oWords[1], typeof(gkButton)) as gkButton;
                if (l_rButton == null) { Console.WriteLine("no button named " + a_oWords[1]); return; }
                // Press and then Release make one full click; one fixed step is then run before
                // the next line is read.
                l_rButton.Press();
                l_rButton.Release();
                Player.Run(Player.FixedStep);
                return;
            case "wait" when a_oWords.Count == 2:
                // The number is parsed with the invariant culture, so wait 0.5 needs a dot
                // whatever the machine's locale; a word that is not a number throws
                // FormatException.
                Player.Run(float.Parse(a_oWords[1], Invariant));
                return;
            case "send" when a_oWords.Count >= 3:
                // Every word after the member name becomes an argument, possibly none.
                Send(a_oWords[1], a_oWords[2], a_oWords.Skip(3).ToList());
                Player.Run(Player.FixedStep);
                return;
            case "show" when a_oWords.Count == 1:
                Show();
                return;
        }
        Console.WriteLine("unknown command: " + string.Join(" ", a_oWords));
    }

    /// <summary>The component of that type on the GameObject of that name, active ones first.</summary>
    static Component Find(string a_oName, Type a_oType)
    {
        // OrderBy is a stable sort, so active objects and inactive ones each keep AllGameObjects'
        // order. The first object that has a component of the type wins, and null is returned if
        // none has one.
        return Player.AllGameObjects.Where(g => g.name == a_oName).OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .Select(g => g.GetComponent(a_oType)).FirstOrDefault(c => c != null);
    }

    #region send
    /// <summary>Calls the public method, or gets or sets the public property, of that name on a
    /// component of the GameObject, as SendMessage would, and prints what it returns.</summary>
    static void Send(string a_oName, string a_oMember, List<string> a_oArguments)
    {
        // Unlike Find, this takes the first GameObject of that name whether it is active or not.
        GameObject l_rGameObject = Player.AllGameObjects.FirstOrDefault(g => g.name == a_oName);
        if (l_rGameObject == null) { Console.WriteLine("no GameObject named " + a_oName); return; }
        // FlattenHierarchy makes inherited public static members findable as well as instance
        // ones.
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        try
        {
            foreach (Component l_rComponent in l_rGameObject.GetComponents<Component>())
            {
                Type l_oType = l_rComponent.GetType();
                // Overloads are tried in the order GetMethods returns them. The first whose
                // parameters accept the words is invoked and the search ends, so later components
                // are never tried.
                foreach (MethodInfo l_oMethod in l_oType.GetMethods(Flags).Where(m => m.Name == a_oMember))
                {
                    object[] l_oValues;
                    if (!TryConvert(a_oArguments, l_oMethod.GetParameters(), out l_oValues)) continue;
                    // Static members are invoked with no target.
                    object l_oResult = l_oMethod.Invoke(l_oMethod.IsStatic ? null : l_rComponent, l_oValues);
                    // A void method prints nothing.
                    if (l_oMethod.ReturnType != typeof(void)) Print(l_oResult);
                    return;
                }
                PropertyInfo l_oProperty = l_oType.GetProperty(a_oMember, Flags);
                // Indexers are skipped, and a component without the property hands the search on
                // to the next component.
                if (l_oProperty == null || l_oProperty.GetIndexParameters().Length > 0) continue;
                // With no argument, a readable property is read and printed. With exactly one
                // argument that converts to its type, a writable property is set and nothing is
                // printed. Any other case moves on to the next component.
                if (a_oArguments.Count == 0 && l_oProperty.CanRead)
                {
                    Print(l_oProperty.GetValue(l_oProperty.GetMethod.IsStatic ? null : l_rComponent));
                    return;
                }
                object l_oValue;
                if (a_oArguments.Count == 1 && l_oProperty.CanWrite && TryConvert(a_oArguments[0], l_oProperty.PropertyType, out l_oValue))
                {
                    l_oProperty.SetValue(l_oProperty.SetMethod.IsStatic ? null : l_rComponent, l_oValue);
                    return;
                }
            }
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the invoked member are caught here; the inner
            // exception's message is printed when there is one.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            return;
        }
        // Reached when no component offered a method or property that fit the name and the words.
        Console.WriteLine("no member " + a_oMember + " taking " + a_oArguments.Count + " argument(s) on " + a_oName);
    }

    static bool TryConvert(List<string> a_oArguments, ParameterInfo[] a_oParameters, out object[] a_oValues)
    {
        // The array is allocated before any check, so the out parameter is always set, even when
        // false is returned.
        a_oValues = new object[a_oParameters.Length];
        // Extra words can never fit. Missing words are filled from defaults below.
        if (a_oArguments.Count > a_oParameters.Length) return false;
        for (int i = 0; i < a_oParameters.Length; i++)
        {
            ParameterInfo l_oParameter = a_oParameters[i];
            // ref and out parameters cannot be filled from words, so such an overload is rejected.
            if (l_oParameter.ParameterType.IsByRef) return false;
            if (i < a_oArguments.Count)
            {
                // For Foo(int a, float b = 2) and the single word 3, a becomes 3 from the word and
                // b takes its default of 2. Without that default, the overload would be rejected.
                if (!TryConvert(a_oArguments[i], l_oParameter.ParameterType, out a_oValues[i])) return false;
            }
            else if (l_oParameter.HasDefaultValue) a_oValues[i] = l_oParameter.DefaultValue;
            else return false;
        }
        return true;
    }

    /// <summary>A number, a word, an enum name, or the name of a GameObject whose component of
    /// that type is wanted.</summary>
    static bool TryConvert(string a_oWord, Type a_oType, out object a_oValue)
    {
        a_oValue = null;
        try
        {
            // string and object take the word as it is, so they never fail.
            if (a_oType == typeof(string) || a_oType == typeof(object)) a_oValue = a_oWord;
            else if (a_oType.IsEnum) a_oValue = Enum.Parse(a_oType, a_oWord, true);
            else if (a_oType == typeof(GameObject)) a_oValue = Player.AllGameObjects.FirstOrDefault(g => g.name == a_oWord);
            else if (typeof(Component).IsAssignableFrom(a_oType)) a_oValue = Find(a_oWord, a_oType);
            else a_oValue = Convert.ChangeType(a_oWord, a_oType, Invariant);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            return false;
        }
        return a_oValue != null;
    }

    static void Print(object a_oValue)
    {
        // A string is an IEnumerable of char, so it is excluded and printed as one line. Other
        // collections print one item per line, and an empty collection prints nothing.
        if (a_oValue is IEnumerable l_oItems && !(a_oValue is string))
            foreach (object l_oItem in l_oItems) Console.WriteLine(Format(l_oItem));
        else
            Console.WriteLine(Format(a_oValue));
    }

    static string Format(object a_oValue)
    {
        // Invariant formatting prints 1.5 as 1.5 in any locale; null prints as the word null.
        return a_oValue == null ? "null" : Convert.ToString(a_oValue, Invariant);
    }
    #endregion

    #region show
    /// <summary>What the screen would show: each active text mesh with its text, each active
    /// renderer, sprite and button, with the alpha that the fades drive.</summary>
    static void Show()
    {
        // Inactive GameObjects, and everything under an inactive parent, are left out. One
        // GameObject can print several lines, one for each kind of component it has.
        foreach (GameObject l_rGameObject in Player.AllGameObjects.Where(g => g.activeInHierarchy))
        {
            string l_oName = l_rGameObject.name;
            TextMesh l_rText = l_rGameObject.GetComponent<TextMesh>();
            if (l_rText != null)
                Console.WriteLine("text " + l_oName + ": " + l_rText.text.Replace("\n", "\\n") + Alpha(l_rText.color));
            Renderer l_rRenderer = l_rGameObject.GetComponent<Renderer>();
            if (l_rRenderer != null && l_rRenderer.enabled)
            {
                Material l_rMaterial = l_rRenderer.sharedMaterial;
                // A renderer with no material reports white, that is alpha 1, and the texture name
                // is appended only when there is a texture. A bare quad from Scenes therefore
                // prints as renderer name (alpha 1).
                Console.WriteLine("renderer " + l_oName + Alpha(l_rMaterial == null ? Color.white : l_rMaterial.color)
                    + (l_rMaterial != null && l_rMaterial.mainTexture != null ? " " + l_rMaterial.mainTexture.name : ""));
            }
            Uni2DSprite l_rSprite = l_rGameObject.GetComponent<Uni2DSprite>();
            if (l_rSprite != null && l_rSprite.enabled)
                Console.WriteLine("sprite " + l_oName + Alpha(l_rSprite.VertexColor));
            gkButton l_rButton = l_rGameObject.GetComponent<gkButton>();
            if (l_rButton != null)
                Console.WriteLine("button " + l_oName + (l_rButton.enabled ? "" : " (disabled)"));
        }
    }

    static string Alpha(Color a_oColor)
    {
        // Prints up to two decimals with trailing zeros dropped: 0.5 gives (alpha 0.5), 1 gives
        // (alpha 1) and 0.333 gives (alpha 0.33).
        return " (alpha " + a_oColor.a.ToString("0.##", Invariant) + ")";
    }
    #endregion
}
