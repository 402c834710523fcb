/*
 * Flat row of model data that carries the make and category as text rather than IDs, plus the
 * status flags.
 */
namespace SolmeNo {
    public class ModelList2 {
        public string Make;
        public string Model;
        public string Description;
        public string Category;
        public bool Active;
        public bool IsHost;
        public bool IsAccessory;
        public bool IsMetered;
    }
}
