/*
 * A Windows Forms harness that hosts services on a background thread and lets the user call their
 * operations as a client, showing both sides' trace output. The constructor hooks two trace
 * listeners to the text boxes and wires the buttons. InitializeServices must be called after
 * construction, because it reads the services from _servicesHostProxy and then builds the method
 * tree. Clicking a method fills the parameter grid. Invoking reads the grid back, builds a WCF
 * channel for the service interface by reflection, calls the method and logs the response as
 * indented XML-like text. The Start and Stop buttons run and end the host on its own thread
 * through ServicesHostProxy.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PriviLix.InetPipeline.Encoder;
using log4net;

#endregion

namespace PriviLix.InetPipeline
{
    public partial class Emulator : Form
    {
        #region Class Definitions

        /// <summary>
        /// A trace listener that appends each message to one text box. When called off the box's
        /// thread, it queues the append with BeginInvoke and does not wait, so a tracing thread
        /// never blocks on the UI.
        /// </summary>
        public class TextBoxListener : TraceListener
        {
            #region Delegates and Internal Types

            private delegate void UpdateTextDelegate(string message);

            #endregion

            private TextBoxBase _textBox;
            private UpdateTextDelegate _updateTextDelegate;
            private object _textWriterLock = new object();

            public TextBoxListener(TextBoxBase textBox)
            {
                _textBox = textBox;
                _updateTextDelegate = UpdateText;
                // The Guid suffix keeps the names of two listeners on the same box distinct.
                this.Name = string.Format("{0}_{1}", _textBox.Name, Guid.NewGuid());
            }

            /// <summary>
            /// Runs inside UpdateText, on the thread that does the append, just before appending.
            /// Returning an empty string drops the message, since appending empty text adds
            /// nothing.
            /// </summary>
            public Func<string, string> TextFilter
            {
                get;
                set;
            }

            /// <summary>
            /// UpdateText reads _textBox when it runs, so calls already queued on the old box
            /// append to the new one.
            /// </summary>
            public TextBoxBase Writer
            {
                get { return _textBox; }
                set { _textBox = value; }
            }

            public override void Write(string message)
            {
                if (_textBox.InvokeRequired)
                {
                    _textBox.BeginInvoke(_updateTextDelegate, message);
                }
                else
                {
                    UpdateText(message);
                }
            }

            public override void WriteLine(string message)
            {
                if (_textBox.InvokeRequired)
                {
                    // The newline is added before marshalling, so the filter sees the whole line.
                    _textBox.BeginInvoke(new UpdateTextDelegate(UpdateText), message + Environment.NewLine);
                }
                else
                {
                    UpdateText(message + Environment.NewLine);
                }
            }

            #region Private Methods

            private void UpdateText(string message)
            {
                // Queued appends can arrive after the form has closed; a disposed box is skipped
                // instead of written to.
                if (!_textBox.IsDisposed)
                {
                    if (TextFilter != null)
                    {
                        message = TextFilter(message);
                    }

                    // Serializes appends made directly by non-UI callers with those made by queued
                    // calls.
                    lock (_textWriterLock)
                    {
                        _textBox.AppendText(message);
                    }
                }
            }

            #endregion
        }

        private class MethodParameter
        {
            public string Name
            {
                get;
                set;
            }

            public string Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Runs the services host for the lifetime of one Start call. Start blocks its thread,
        /// polling every 100 ms until RequestStop sets the flag, then stops the services.
        /// </summary>
        private class ServicesHostProxy
        {
            /// <summary>
            /// Volatile, so the polling thread sees the write made by RequestStop from the UI
            /// thread.
            /// </summary>
            private volatile bool _shouldStop;

            public ServicesHostProxy(ServicesAssemblies servicesAssemblies)
            {
                ServicesHost = new ServicesHost(servicesAssemblies);
            }

            public ServicesHost ServicesHost
            {
                get;
                private set;
            }

            public void Start()
            {
                ServicesHost.StartServices();

                while (!_shouldStop)
                {
                    Thread.Sleep(100);
                }

                ServicesHost.StopServices();

                // Clearing the flag lets a later Start run instead of returning at once.
                _shouldStop = false;
            }

            public void RequestStop()
            {
                _shouldStop = true;
            }
        }

        #endregion

        #region Static Fields

        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shown as the default "ip" value in the parameter grid.
        /// </summary>
        private static readonly string _externalIP;

        #endregion

        #region Instance Fields

        private ServicesHostProxy _servicesHostProxy;
        /// <summary>
        /// Null whenever no host thread is running; StartServiceThread and StopServiceThread keep
        /// this rule.
        /// </summary>
        private Thread _serviceThread;

        #endregion

        #region Constructors

        static Emulator()
        {
            // Runs once before any Emulator is built; the "privilixInetPipeline" config section must
            // be present, or the type fails to initialize. log4net is configured here so logging
            // works before the first form exists.
            _externalIP = ((InetPipelineSettings)ConfigurationManager.GetSection("privilixInetPipeline")).Services.ExternalIP;

            log4net.Config.XmlConfigurator.Configure();
        }

        public Emulator()
        {
            InitializeComponent();

            _parameterGridView.AutoGenerateColumns = true;
            _stopButton.Enabled = false;

            // In design mode none of the wiring or loading happens, and _servicesHostProxy stays
            // null.
            if (!DesignMode)
            {
                // Reads the managed thread id from a trace line that carries the marker "Thread-N
                // |". For example, "... Thread-7 | Invoking ..." gives 7. A line with no '|' gives
                // 0, a thread name that is no number (Mono's "Thread Pool Worker") gives -1, and a
                // line with '|' but no " |" makes Substring throw.
                Func<string, int> GetThreadIndex = value =>
                {
                    if (!value.Contains('|'))
                    {
                        return 0;
                    }

                    return int.TryParse(value.Substring(value.IndexOf("Thread-") + "Thread-".Length).Substring(0, value.Substring(value.IndexOf("Thread-") + "Thread-".Length).IndexOf(" |")), out var index) ? index : -1;
                };

                TextBoxListener clientListener = new TextBoxListener(_clientTextBox);
                // The filter compares the id in the line with the thread running UpdateText, which
                // after BeginInvoke is the box's UI thread. So the client window keeps lines
                // traced on the UI thread, such as those from InvokeServiceMethod. Lines giving 0
                // or -1 never match a managed thread id and go to the server window.
                clientListener.TextFilter = text => GetThreadIndex(text) == Thread.CurrentThread.ManagedThreadId ? text : string.Empty;
                TextBoxListener serverListener = new TextBoxListener(_serverTextBox);
                serverListener.TextFilter = text => GetThreadIndex(text) != Thread.CurrentThread.ManagedThreadId ? text : string.Empty;

                // Both listeners join the global collection, so every trace line in the process
                // reaches both, and each keeps its own half.
                Trace.Listeners.Add(clientListener);
                Trace.Listeners.Add(serverListener);

                _startButton.Click += (o, e) =>
                {
                    StartServiceThread();
                    // Enables Stop, then sets Start to the negation of that value, which is false.
                    // The stop handler below does the reverse.
                    _startButton.Enabled = !(_stopButton.Enabled = true);
                };

                _stopButton.Click += (o, e) =>
                {
                    StopServiceThread();
                    _startButton.Enabled = !(_stopButton.Enabled = false);
                };

                _clearClientWindowButton.Click += (o, e) => _clientTextBox.Text = string.Empty;
                _clearServerWindowButton.Click += (o, e) => _serverTextBox.Text = string.Empty;

                // The default host covers every assembly that GetServicesAssemblies returns.
                _servicesHostProxy = new ServicesHostProxy(ServicesAssemblies.GetServicesAssemblies());
            }
        }

        /// <summary>
        /// Runs the default constructor first, then replaces its proxy with one for the named
        /// assembly only. A null or empty name keeps the default.
        /// </summary>
        public Emulator(string servicesAssemblyName) : this()
        {
            if (!string.IsNullOrEmpty(servicesAssemblyName))
            {
                _servicesHostProxy = new ServicesHostProxy(new ServicesAssemblies { new ServicesAssembly(servicesAssemblyName) });
            }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Call this once per form: each call adds another set of tree nodes and another pair of
        /// handlers. Both handlers close over the returned node-to-method map.
        /// </summary>
        public void InitializeServices()
        {
            Dictionary<TreeNode, System.Reflection.MethodInfo> methods = LoadAvailableClientMethods();

            _methodTreeView.NodeMouseClick += (o, e) =>
            {
                if (methods.ContainsKey(e.Node))
                {
                    // Only method leaves are keys in the map, so clicks on assembly or service
                    // nodes do nothing. A leaf's parent is a service node, whose Tag holds its
                    // Service.
                    LoadMethodParameters((InetPipelineSettings.Service)e.Node.Parent.Tag, methods[e.Node]);
                }
            };

            _invokeMethodButton.Click += (o, e) =>
            {
                // Uses the current selection, which the designer keeps visible after focus leaves
                // the tree.
                if (_methodTreeView.SelectedNode != null && methods.ContainsKey(_methodTreeView.SelectedNode))
                {
                    InvokeServiceMethod((InetPipelineSettings.Service)_methodTreeView.SelectedNode.Parent.Tag, methods[_methodTreeView.SelectedNode]);
                }
            };
        }

        /// <summary>
        /// Builds a three-level tree of assembly, then service type, then operation. It returns the
        /// map from each operation leaf to its MethodInfo.
        /// </summary>
        private Dictionary<TreeNode, System.Reflection.MethodInfo> LoadAvailableClientMethods()
        {
            Dictionary<TreeNode, System.Reflection.MethodInfo> availableMethods = new Dictionary<TreeNode, System.Reflection.MethodInfo>();

            // Services are grouped by the assembly of their implementing type, and the groups are
            // sorted by assembly full name.
            List<IGrouping<System.Reflection.Assembly, System.Tuple<System.Reflection.Assembly, InetPipelineSettings.Service>>> groupings =
            _servicesHostProxy.ServicesHost.Services.Select(s => new Tuple<System.Reflection.Assembly, InetPipelineSettings.Service>(s.Type.Assembly, s))
                              .GroupBy(t => t.Item1)
                              .OrderBy(t => t.Key.FullName)
                              .ToList();

            groupings.ForEach(t =>
            {
                TreeNode assemblyNode = _methodTreeView.Nodes.Add(string.Format("{0} - {1}", t.Key.GetName().Name, t.Key.Location));
                foreach (Tuple<System.Reflection.Assembly, InetPipelineSettings.Service> service in t)
                {
                    // Takes only methods declared on the interface itself that carry exactly one
                    // OperationContract attribute. Reflection on an interface does not return
                    // members of the interfaces it inherits. Overloads are listed in order of
                    // parameter count.
                    IEnumerable<System.Reflection.MethodInfo> methods = service.Item2.InterfaceType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(m => m.GetCustomAttributes(false).Count(a => a is OperationContractAttribute) == 1).OrderBy(m => m.Name).ThenBy(m => m.GetParameters().Length);

                    if (methods.Count() > 0)
                    {
                        TreeNode serviceNode = null;
                        foreach (System.Reflection.MethodInfo method in methods)
                        {
                            // The service node is created at its first operation, so a service
                            // with no operations gets no node.
                            if (serviceNode == null)
                            {
                                serviceNode = assemblyNode.Nodes.Add(service.Item2.Type.FullName);
                                serviceNode.Tag = service.Item2;
                            }

                            string parameters = string.Empty;
                            if (method.GetParameters().Length > 0)
                            {
                                // Aggregate without a seed throws on an empty sequence, hence the
                                // length check.
                                parameters = method.GetParameters().Select(pi => pi.Name).Aggregate((s1, s2) => s1 + ", " + s2);
                            }

                            // The label is, for example, "GetOrder(id, includeLines)" for a method
                            // with two parameters.
                            availableMethods.Add(serviceNode.Nodes.Add(string.Format("{0}({1})", method.Name, parameters)), method);
                        }
                    }
                }
            });

            _methodTreeView.ExpandAll();

            return availableMethods;
        }

        /// <summary>
        /// Fills the grid with three connection rows (ip, port, portAddress), then one empty row
        /// per operation parameter. The styling below assumes the connection rows come first at
        /// indexes 0 to 2.
        /// </summary>
        private void LoadMethodParameters(InetPipelineSettings.Service service, System.Reflection.MethodInfo methodInfo)
        {
            if (methodInfo == null)
            {
                _parameterGridView.DataSource = null;
                return;
            }

            IEnumerable<MethodParameter> methodParameters = new[]
            {
                new MethodParameter {Name = "ip", Value = _externalIP },
                new MethodParameter {Name = "port", Value = service.Port.ToString() },
                new MethodParameter {Name = "portAddress", Value = service.PortAddress }
            };

            // Concat is lazy. ToList turns the rows into a list the grid edits in place, and
            // InvokeServiceMethod casts DataSource back to that list type.
            methodParameters = methodParameters.Concat(methodInfo.GetParameters().Select(pi => new MethodParameter() { Name = pi.Name, Value = string.Empty }));

            _parameterGridView.DataSource = methodParameters.ToList();

            _parameterGridView.Columns[0].ReadOnly = true;
            _parameterGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            _parameterGridView.AutoResizeColumns();

            _parameterGridView.Rows[0].DefaultCellStyle.BackColor = _parameterGridView.Rows[1].DefaultCellStyle.BackColor =
                _parameterGridView.Rows[2].DefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;

            _parameterGridView.Rows[0].DefaultCellStyle.Font = _parameterGridView.Rows[1].DefaultCellStyle.Font =
                _parameterGridView.Rows[2].DefaultCellStyle.Font =
                new System.Drawing.Font(_parameterGridView.DefaultCellStyle.Font, System.Drawing.FontStyle.Italic);
        }

        /// <summary>
        /// Reads the grid back, builds the endpoint and binding, creates a typed channel by
        /// reflection because the contract type is known only at run time, invokes the operation
        /// and logs the result or error.
        /// </summary>
        private void InvokeServiceMethod(InetPipelineSettings.Service service, System.Reflection.MethodInfo methodInfo)
        {
            Func<string, Type, object> getInputValue = (inputName, desiredType) =>
            {
                // Single requires exactly one row with the name. Errors here and in the URI line
                // fall outside the try below and go to the click handler.
                string textValue = ((List<MethodParameter>)_parameterGridView.DataSource).Where(p => p.Name == inputName).Single().Value;

                return CoerceValue(desiredType, typeof(string), null, textValue);
            };

            string uri = string.Format("http://{0}:{1}/{2}", getInputValue("ip", typeof(string)), getInputValue("port", typeof(int)), getInputValue("portAddress", typeof(string)));

            // Lazy: the coercion runs at ToArray inside the try, so a bad argument is logged as a
            // service error.
            IEnumerable<object> methodParameterValues = methodInfo.GetParameters().Select(pi => getInputValue(pi.Name, pi.ParameterType));

            System.ServiceModel.Channels.Binding binding = null;
            // Services whose Protocol is "PRIVILIX" use the custom message encoder over HTTP. All
            // others use BasicHttpBinding. Both accept responses up to Int32.MaxValue bytes.
            if (service.Protocol == "PRIVILIX")
            {
                binding = new CustomBinding(new PriviLixMessageEncodingBindingElement(), new HttpTransportBindingElement() { MaxReceivedMessageSize = Int32.MaxValue });
            }
            else
            {
                binding = new BasicHttpBinding() { MaxReceivedMessageSize = Int32.MaxValue };
            }

            ServiceEndpoint se = new ServiceEndpoint(ContractDescription.GetContract(service.InterfaceType), binding, new EndpointAddress(uri));
            // Makes sure each operation has a DataContractSerializer behavior and lets it
            // serialize graphs of any size.
            foreach (OperationDescription op in se.Contract.Operations)
            {
                if (op.Behaviors.Find<DataContractSerializerOperationBehavior>() == null)
                    op.Behaviors.Add(new DataContractSerializerOperationBehavior(op));
                op.Behaviors.Find<DataContractSerializerOperationBehavior>().MaxItemsInObjectGraph = Int32.MaxValue;
            }

            Type channelFactoryType = typeof(ChannelFactory<>).MakeGenericType(service.InterfaceType);
            // Calls the ChannelFactory<T>(ServiceEndpoint) constructor for the runtime interface
            // type.
            object factory = Activator.CreateInstance(channelFactoryType, se);
            // DeclaredOnly plus the empty parameter list picks the single parameterless
            // CreateChannel on the generic factory.
            object channel = factory.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                                .Where(m => m.Name == "CreateChannel" && m.GetParameters().Length == 0).Single().Invoke(factory, null);

            _log.Info(string.Format("Invoking method {0} at {1}", methodInfo.Name, uri));
            try
            {
                // The MethodInfo comes from the interface, so invoking it on the channel proxy
                // sends the call over the binding.
                object result = methodInfo.Invoke(channel, methodParameterValues.ToArray());

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<response>");
                sb.Append(GetDeserializedObjectString(1, result, null));
                sb.Append("</response>");

                _log.Info(string.Format("Service response received:{0}{1}", Environment.NewLine, sb));
            }
            catch (Exception x)
            {
                _log.Error(string.Format("Service error: {0}", x.Message), x);
            }
            finally
            {
                ((ICommunicationObject)channel).Close();
                ((ICommunicationObject)factory).Close();
            }
        }

        /// <summary>
        /// Renders an object as indented XML-like text by reflection. A collection other than a
        /// string writes each item at the same indent. A primitive-like value becomes an object
        /// element with a value attribute. Other objects list primitive properties inline and
        /// recurse into the rest one level deeper.
        /// </summary>
        private string GetDeserializedObjectString(int indent, object obj, string elementName)
        {
            StringBuilder sb = new StringBuilder();

            Func<Type, bool> isPrimitive = type => type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(decimal);
            // new string[i + 1] holds i + 1 nulls; Aggregate seeds with the first and appends a
            // tab for each of the rest, giving i tabs. For i = 2 the result is "\t\t".
            Func<int, string> getIndentation = i => new List<string>(new string[i + 1]).Aggregate((root, next) => root += "\t");

            Action<int, object, string> writeProperty = (i, o, en) =>
            {
                if (o == null)
                {
                    // Uses the outer elementName, which equals en. At the root it is null, so the
                    // output is "< />".
                    sb.AppendLine(string.Format("{0}<{1} />", getIndentation(i), elementName));
                    return;
                }

                if (isPrimitive(o.GetType()))
                {
                    sb.AppendLine(string.Format("{0}<object type=\"{1}\" value=\"{2}\">", getIndentation(i), o.GetType().FullName, o));
                    return;
                }

                if (en == null)
                {
                    sb.AppendLine(string.Format("{0}<object type=\"{1}\">", getIndentation(i), o.GetType().FullName));
                }
                else
                {
                    sb.AppendLine(string.Format("{0}<{1}>", getIndentation(i), elementName));
                }

                foreach (System.Reflection.PropertyInfo pi in o.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                {
                    if (isPrimitive(pi.PropertyType))
                    {
                        sb.AppendLine(string.Format("{0}<{1}>{2}</{1}>", getIndentation(i + 1), pi.Name, pi.GetValue(o, null)));
                    }
                    else
                    {
                        sb.Append(GetDeserializedObjectString(i + 1, pi.GetValue(o, null), pi.Name));
                    }
                }

                if (en == null)
                {
                    sb.AppendLine(string.Format("{0}</object>", getIndentation(i)));
                }
                else
                {
                    sb.AppendLine(string.Format("{0}</{1}>", getIndentation(i), elementName));
                }
            };

            System.Collections.IEnumerable enumerable = obj as System.Collections.IEnumerable;
            // A string is excluded because it is IEnumerable over its chars. A list of two orders
            // gives two sibling entries at this indent.
            if (enumerable != null && obj.GetType() != typeof(string))
            {
                System.Collections.IEnumerator e = enumerable.GetEnumerator();
                while (e.MoveNext())
                {
                    writeProperty(indent, e.Current, elementName);
                }
            }
            else
            {
                writeProperty(indent, obj, elementName);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns grid text into the parameter type. It tries, in order: direct assignment, null for
        /// empty nullable or reference targets, enum parsing, zero for empty numbers,
        /// Convert.ChangeType, and then the type's TypeConverter.
        /// </summary>
        private object CoerceValue(Type desiredType, Type valueType, object oldValue, object value)
        {
            // A string target receives the text unchanged.
            if (desiredType.IsAssignableFrom(valueType))
            {
                return value;
            }

            if (!desiredType.IsValueType || (desiredType.IsGenericType && desiredType.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }

                // For a Nullable target, or one that is not a value type (a list, an array, a
                // class), empty text means null rather than a parse failure.
                if (valueType.Equals(typeof(string)) && Convert.ToString(value) == string.Empty)
                {
                    return null;
                }
            }

            if (desiredType.IsGenericType && desiredType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // Unwraps int? to int, so non-empty text parses as the underlying type.
                desiredType = Nullable.GetUnderlyingType(desiredType);
            }

            if (desiredType.IsEnum)
            {
                if (valueType.Equals(typeof(string)) || Enum.GetUnderlyingType(desiredType).Equals(valueType))
                {
                    // Enum.Parse accepts a member name such as "Red" or its numeric text such as
                    // "2".
                    return Enum.Parse(desiredType, value.ToString());
                }
            }

            if (desiredType.IsPrimitive || desiredType.Equals(typeof(decimal)))
            {
                if (valueType.Equals(typeof(string)) && string.IsNullOrEmpty((string)value))
                {
                    // An empty box for an int, bool or decimal becomes 0, so the call sends 0 or
                    // false instead of failing.
                    value = 0;
                }
            }

            try
            {
                if (desiredType.Equals(typeof(string)) && value != null)
                {
                    return value.ToString();
                }
                else
                {
                    // Convert.ChangeType parses strings with the current culture.
                    return Convert.ChangeType(value, desiredType);
                }
            }
            catch
            {
                // Types Convert cannot handle fall back here, for example Guid text through
                // GuidConverter.
                TypeConverter converter = TypeDescriptor.GetConverter(desiredType);
                if (converter != null && converter.CanConvertFrom(valueType))
                {
                    return converter.ConvertFrom(value);
                }

                // With no usable converter, the original conversion exception propagates.
                throw;
            }
        }

        private void StartServiceThread()
        {
            // A second start while a thread exists is ignored.
            if (_serviceThread == null)
            {
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until StopServiceThread ends it.
                _serviceThread = new Thread(() => _servicesHostProxy.Start());
                _serviceThread.Start();
            }
        }

        private void StopServiceThread()
        {
            if (_serviceThread != null)
            {
                _servicesHostProxy.RequestStop();
                // Blocks the UI until StopServices returns, which includes up to one 100 ms
                // polling wait.
                _serviceThread.Join();
                // Clearing the field lets Start create a fresh thread; the same proxy is reused.
                _serviceThread = null;
            }
        }

        #endregion

        #region Event Handlers

        protected override void Dispose(bool disposing)
        {
            // Stops the host thread before the controls go away, so the foreground thread does not
            // outlive the form.
            StopServiceThread();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
