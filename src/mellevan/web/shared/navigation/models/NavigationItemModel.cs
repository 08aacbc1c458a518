using mellevan.web.shared.enumerations;
using System.Collections.Generic;

namespace mellevan.web.shared.navigation.models
{
    /// <summary>
    /// One entry of the menu: a section with its Children, or a link.
    /// </summary>
    public class NavigationItemModel
    {
        public ApplicationArea ApplicationArea { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public string GlyphName { get; set; }

        public string GlyphSet { get; set; }

        public string ClassName { get; set; }

        public IList<NavigationItemModel> Children { get; set; }

        public IList<string> Tags { get; set; }

        public int? SortOrder { get; set; }

        public string OnClickEvent { get; set; }

        public bool IsParent { get; set; }
    }
}
