/*
 * Shapes the reply to a model-list request: an outer list of per-make results, each holding a
 * status pair and the models found. Every type is marked serializable. Every string field starts
 * as an empty string, so a new object reads back empty text rather than null until a setter stores
 * null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;T&gt;, so ordering and duplicates behave as in List&lt;T&gt;. Its
    /// purpose is to give the whole reply one named, serializable type.
    /// </summary>
    [Serializable]
    public class GetModelList2 : List<getModelList2> { }

    /// <summary>
    /// The models of one make.
    /// </summary>
    [Serializable]
    public class getModelList2
    {
        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check. The setter can
        /// still replace it with null, or with a list that another object also holds.
        /// </summary>
        private List<model> _models = new List<model>();
        public List<model> Models { get { return _models; } set { _models = value; } }
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }

    /// <summary>
    /// One model of a make.
    /// </summary>
    [Serializable]
    public class model
    {
        /// <summary>
        /// Bool fields have no initializer and read false until set. A model built without calling
        /// any setter is therefore inactive, not an accessory, not a host and not metered.
        /// </summary>
        private bool _active;
        public bool Active { get { return _active; } set { _active = value; } }
        private string _category = string.Empty;
        public string Category { get { return _category; } set { _category = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        private bool _isAccessory;
        public bool IsAccessory { get { return _isAccessory; } set { _isAccessory = value; } }
        private bool _isHost;
        public bool IsHost { get { return _isHost; } set { _isHost = value; } }
        private bool _isMetered;
        public bool IsMetered { get { return _isMetered; } set { _isMetered = value; } }
        private string _make = string.Empty;
        public string Make { get { return _make; } set { _make = value; } }
        private string _modelNumber = string.Empty;
        public string ModelNumber { get { return _modelNumber; } set { _modelNumber = value; } }
    }
}
