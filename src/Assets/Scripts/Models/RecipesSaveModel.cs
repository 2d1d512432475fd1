/*
 * Wraps a list of item save models, created empty so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models
{
    public class RecipesSaveModel
    {
        public List<ItemBaseSaveModel> Items = new List<ItemBaseSaveModel>();
    }
}
