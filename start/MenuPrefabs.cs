// Prefab content (stands in for the UI prefabs that Unity's menus scene references): list rows,
// ranking rows, swap cards, colour buttons, lobby rows, team rows, icon buttons and stat rows.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates the menu UI templates once and keeps them in static fields. Each template is also
/// registered under "UI/" plus its name.
/// </summary>
public static class MenuPrefabs
{
    /// <summary>
    /// All fields stay null until BuildAll runs.
    /// </summary>
    public static GameObject ListElement, TeamRanking, Swap, ColorButton, Lobby, EditTeam, IconButton, StatBlub, PlayerRow;

    /// <summary>Builds the prefabs once (they are assets and survive scene loads).</summary>
    public static void BuildAll()
    {
        // ListElement alone serves as the built flag; it is set first inside the build.
        if (ListElement != null) return;
        EngineLoop.Build(() =>
        {
            ListElement = Prefab("List_Element_Prefab", typeof(mTeamsButton));
            // The Button is added after Prefab has filled the components, and its listener targets
            // the prefab's own mTeamsButton.
            ListElement.AddComponent<Button>().onClick.AddPersistentListener(ListElement.GetComponent<mTeamsButton>().OnClickButton);
            TeamRanking = Prefab("_Team_Ranking_Prefab", typeof(mTeamRankingBulb));
            // Fill runs separately for each of the four components, so every one of them gets its
            // reference fields made.
            Swap = Prefab("Swap_Prefab", typeof(mUIPlayerManagementBulb), typeof(mPlayerSwapBurb), typeof(CanvasGroup), typeof(DragHandler));
            Swap.AddComponent<Button>().onClick.AddPersistentListener(Swap.GetComponent<mUIPlayerManagementBulb>().OnClick);
            ColorButton = Prefab("_Color_Prefab", typeof(mUIColorButton));
            ColorButton.AddComponent<Button>().onClick.AddPersistentListener(ColorButton.GetComponent<mUIColorButton>().OnClickColor);
            Lobby = Prefab("_Lobby_Prefab", typeof(mUILobbyObject));
            Lobby.AddComponent<Button>().onClick.AddPersistentListener(Lobby.GetComponent<mUILobbyObject>().OnClick);
            EditTeam = Prefab("_Team_Prefab", typeof(mUITeamsEditInfoButton));
            EditTeam.AddComponent<Button>().onClick.AddPersistentListener(EditTeam.GetComponent<mUITeamsEditInfoButton>().OnClick);
            // This uses the same mTeamsButton type as ListElement, on a separate object with its
            // own name and Button.
            IconButton = Prefab("_Prefab", typeof(mTeamsButton));
            IconButton.AddComponent<Button>().onClick.AddPersistentListener(IconButton.GetComponent<mTeamsButton>().OnClickButton);
            // StatBlub and PlayerRow get no Button.
            StatBlub = Prefab("_Blub_Prefab", typeof(mPlayerStatBlub));
            PlayerRow = Prefab("continue_Player_Prefab", typeof(mUIPlayerManagementBulb));
        });
    }

    /// <summary>
    /// The RectTransform is created with the object, before any component is filled.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Depth 2 makes Fill create GameObject, Transform and engine component fields but leave
        // fields of project component types null.
        foreach (Type t in components) MenusScene.Fill((Component)go.AddComponent(t), go.transform, 2);
        // The prefab is registered under the path "UI/" plus its name.
        Resources.Register("UI/" + name, go);
        return go;
    }
}
