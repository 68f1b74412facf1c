/*
 * Plain data holders for recipe configuration: a recipe groups sub-recipes, each sub-recipe groups
 * compose entries, and the material classes pair description lists with an item.
 */
using System.Collections.Generic;
namespace Config {
	public class Recipe
	{
		public string type;
		public string typedes;
		public List<SubRecipe> subrecipelist = new List<SubRecipe>();
	}

	public class SubRecipe
	{
		public string subtype;
		public string subtypedes;
		public List<Composecfg> composecfglist = new List<Composecfg>();
	}

	public class RecipeMeterial
	{
		public List<DescType> MeterialDes;
		public ComposeGoodsType MeterialItem;
	}
	public class EvolutionMeterial
	{
		public List<DescType> MeterialDes;
		public GradualeGoodsType MeterialItem;
	}

}
