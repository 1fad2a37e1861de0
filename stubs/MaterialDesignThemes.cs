// Stand-in for the MaterialDesignThemes library (namespace MaterialDesignThemes.Wpf), which no registry here
// serves: only the members that the program calls, a Card, a Snackbar and its message queue.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>A plain content control that frames its content as a card.</summary>
    public class Card : ContentControl
    {
    }

    /// <summary>Holds the messages that a Snackbar shows, one after another.</summary>
    public class SnackbarMessageQueue
    {
        private readonly List<KeyValuePair<object, TimeSpan>> messages = new List<KeyValuePair<object, TimeSpan>>();
        private readonly TimeSpan messageDuration;

        internal event EventHandler MessageEnqueued;

        public SnackbarMessageQueue() : this(TimeSpan.FromSeconds(3))
        {
        }

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            this.messageDuration = messageDuration;
        }

        /// <summary>
        /// Queues content for its duration (durationOverride, else the queue's own). A promoted message goes
        /// first; one equal to a waiting message is dropped unless neverConsiderToBeDuplicate is set.
        /// </summary>
        public void Enqueue(object content, object actionContent, Action<object> actionHandler, object actionArgument,
            bool promote, bool neverConsiderToBeDuplicate, TimeSpan? durationOverride = null)
        {
            if (!neverConsiderToBeDuplicate && messages.Exists(m => Equals(m.Key, content)))
                return;
            var message = new KeyValuePair<object, TimeSpan>(content, durationOverride ?? messageDuration);
            messages.Insert(promote ? 0 : messages.Count, message);
            MessageEnqueued?.Invoke(this, EventArgs.Empty);
        }

        internal KeyValuePair<object, TimeSpan>? Dequeue()
        {
            if (messages.Count == 0)
                return null;
            var message = messages[0];
            messages.RemoveAt(0);
            return message;
        }
    }

    /// <summary>Shows the messages of its MessageQueue one after another, each for its duration, then hides.</summary>
    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty MessageQueueProperty = DependencyProperty.Register(
            nameof(MessageQueue), typeof(SnackbarMessageQueue), typeof(Snackbar),
            new PropertyMetadata(null, (d, e) => ((Snackbar)d).OnMessageQueueChanged(
                (SnackbarMessageQueue)e.OldValue, (SnackbarMessageQueue)e.NewValue)));

        private readonly DispatcherTimer timer = new DispatcherTimer();

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
            VerticalAlignment = VerticalAlignment.Bottom;
            HorizontalAlignment = HorizontalAlignment.Center;
            timer.Tick += (s, e) => ShowNext();
        }

        public SnackbarMessageQueue MessageQueue
        {
            get { return (SnackbarMessageQueue)GetValue(MessageQueueProperty); }
            set { SetValue(MessageQueueProperty, value); }
        }

        private void OnMessageQueueChanged(SnackbarMessageQueue oldQueue, SnackbarMessageQueue newQueue)
        {
            if (oldQueue != null)
                oldQueue.MessageEnqueued -= OnMessageEnqueued;
            if (newQueue != null)
                newQueue.MessageEnqueued += OnMessageEnqueued;
        }

        private void OnMessageEnqueued(object sender, EventArgs e)
        {
            if (!timer.IsEnabled)
                ShowNext();
        }

        private void ShowNext()
        {
            timer.Stop();
            var message = MessageQueue?.Dequeue();
            if (message == null)
            {
                Content = null;
                Visibility = Visibility.Collapsed;
                return;
            }
            Content = message.Value.Key;
            Visibility = Visibility.Visible;
            timer.Interval = message.Value.Value;
            timer.Start();
        }
    }

    /// <summary>The {materialDesign:MessageQueue} markup extension: gives a new message queue.</summary>
    public class MessageQueueExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new SnackbarMessageQueue();
        }
    }
}
