/*
 * Builds the list of link buttons at Start. Each hard-coded entry becomes a MoreGamesData, and a
 * copy of the button template is added under the grid. That copy's MoreGamesButton receives the
 * data to show and to open on click. Once all copies exist, the grid is told to lay them out.
 * Nothing is built when no template is assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoreGamesPanel : MonoBehaviour {
    /// <summary>
    /// The template is instantiated once per entry; copies without a MoreGamesButton are still
    /// added, just with no data.
    /// </summary>
    [SerializeField] private GameObject m_moreGameLinkButton;
    [SerializeField] private UIGrid m_uiGrid;

    private void Start()
    {
        if (m_moreGameLinkButton != null)
        {
            // The arguments are display name, store link and sprite name in the icon atlas. The
            // sprite name equals the display name in every entry but one, so a new entry needs an
            // atlas sprite with that exact name. Buttons are created in the order of these calls.
            CreateButton("Coffee Cafe", "https://play.google.com/store/apps/details?id=moxygames.android.cc", "Coffee Cafe");
            CreateButton("Me So Ramen", "https://play.google.com/store/apps/details?id=moxygames.android.mr", "Me So Ramen");
            CreateButton("Hair Plucker", "https://play.google.com/store/apps/details?id=com.moxygames.hairplucker", "Hair Plucker");
            CreateButton("Pimple Popper", "https://play.google.com/store/apps/details?id=altenor.android.pp", "Pimple Popper");
            CreateButton("Pimple Popper Seasons", "https://play.google.com/store/apps/details?id=com.lorrotec.pimplepopper.seasons", "Pimple Popper Seasons");
            CreateButton("Sticky Jump", "https://play.google.com/store/apps/details?id=com.moxygames.stickyjump", "Sticky Jump");            
            CreateButton("Shoot Your Ex", "https://play.google.com/store/apps/details?id=com.moxygames.shootyourex", "Shoot Your Ex");
            CreateButton("Super Ninja", "https://play.google.com/store/apps/details?id=com.moxygames.superninja", "Super Ninja");
            CreateButton("Pimplefy My Face", "https://play.google.com/store/apps/details?id=com.fentevexgames.pimplefymyface", "Pimplefy My Face");
            CreateButton("Donut Dunk", "https://play.google.com/store/apps/details?id=com.moxygames.donutdunk", "Donut Dunk");
            CreateButton("Tik Tak Attack", "https://play.google.com/store/apps/details?id=com.moxygames.tiktakattack", "Tik Tak Attack");
            CreateButton("Valsano High - New Girl", "https://play.google.com/store/apps/details?id=com.moxygames.moxyhighnewgirl", "Valsano High New Girl");
            CreateButton("GOGO Farming", "https://play.google.com/store/apps/details?id=com.moxygames.gogofarming", "GOGO Farming");
            CreateButton("Coin Dunk", "https://play.google.com/store/apps/details?id=com.moxygames.coinchaos", "Coin Dunk");
            CreateButton("GOGO Fishing", "https://play.google.com/store/apps/details?id=com.moxygames.gogofishing", "GOGO Fishing");
            CreateButton("Sushi Stack", "https://play.google.com/store/apps/details?id=com.moxygames.sushistack", "Sushi Stack");
            CreateButton("Me So Sushi", "https://play.google.com/store/apps/details?id=com.moxygames.mesosushi", "Me So Sushi");
            CreateButton("We Wax", "https://play.google.com/store/apps/details?id=com.moxygames.wewax", "We Wax");
            CreateButton("Billhilly Animal Racing", "https://play.google.com/store/apps/details?id=com.moxygames.billhillyanimalracing", "Billhilly Animal Racing");
            CreateButton("Hairyfy My Face", "https://play.google.com/store/apps/details?id=com.moxygames.hairyfymyface", "Hairyfy My Face");
            CreateButton("Candy Case", "https://play.google.com/store/apps/details?id=com.moxygames.candycase", "Candy Case");
            CreateButton("Bento Bob", "https://play.google.com/store/apps/details?id=com.moxygames.bentobob", "Bento Bob");
            CreateButton("Perfect Matches", "https://play.google.com/store/apps/details?id=com.moxygames.perfectmatches", "Perfect Matches");

            // Set once, after all children exist, so the grid arranges them together instead of
            // once per button.
            m_uiGrid.repositionNow = true;
        }
    }

    private void CreateButton(string gameName, string url, string spriteName)
    {
        MoreGamesData gameData = new MoreGamesData(gameName, url, spriteName);
        // NGUITools.AddChild instantiates the template as a child of the grid object.
        GameObject newLinkButton = NGUITools.AddChild(m_uiGrid.gameObject, m_moreGameLinkButton);
        MoreGamesButton button = newLinkButton.GetComponent<MoreGamesButton>();
        if (button != null)
        {
            button.SetData(gameData);
        }
    }

    /// <summary>
    /// A plain holder, filled once per entry and kept by the button it is given to.
    /// </summary>
    public class MoreGamesData
    {
        public string gameName;
        public string url;
        public string spriteName;

        public MoreGamesData(string _gameName, string _url, string _spriteName)
        {
            gameName = _gameName;
            url = _url;
            spriteName = _spriteName;
        }
    }
}
