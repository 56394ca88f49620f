using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.Forms
{
	/// <summary>
	/// Компонент для отображения дерева с возможностью множественного выбора. Поддерживает мультиселект кроме случая, 
	/// когда общий родительский узел не входит в отображаемое дерево. Т.е. когда родительский узел выбран, а непосредственные 
	/// родители выделяемых узлов не сгруппированы под ним.
	/// </summary>
	public class MultiSelectTreeView : TreeView
	{
		private bool removeClickedNode;
		private TreeNode firstSelectedNode;
		private readonly Collection<TreeNode> selectedNodes = new Collection<TreeNode>();

		/// <summary>
		/// Инициализирует экземпляр <see cref="MultiSelectTreeView"/> класса.
		/// </summary>
		public MultiSelectTreeView()
		{
			GotFocus += OnChangeState;
			LostFocus += OnChangeState;
			EnabledChanged += OnChangeState;
		}

		/// <summary>
		/// Возвращает признак того, что выбранный режим является режимом множественного выбора.
		/// </summary>
		public bool MultipleSelectionMode => (ModifierKeys == Keys.Control || ModifierKeys == Keys.Shift);

		/// <summary>
		/// Возвращает массив выбранных узлов дерева.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public TreeNode[] SelectedNodes
		{
			get
			{
				// A fresh array is returned, so callers cannot change the internal list. It is
				// empty when nothing is selected.
				TreeNode[] nodes = new TreeNode[selectedNodes.Count];
				if (selectedNodes.Count > 0)
					selectedNodes.CopyTo(nodes, 0);

				return nodes;
			}
		}

		/// <summary>
		/// Возвращает признак наличия больше одного выбранного узла.
		/// </summary>
		public bool MultipleSelection => (selectedNodes.Count > 1);

		/// <summary>
		/// Возвращает признак наличия одного выбранного узла.
		/// </summary>
		public bool SingleSelection => (selectedNodes.Count == 1 && SelectedNode != null);

		/// <summary>
		/// Возвращает границы для переданного узла со смещением для картинок.
		/// </summary>
		/// <param name="node">Узел в дереве.</param>
		/// <returns>Огранисения для узла.</returns>
		public static Rectangle GetNodeBounds(TreeNode node)
		{
			Rectangle result = new Rectangle();
			if (node != null)
			{
				result = node.Bounds;
				if (node.TreeView.ImageList != null)
				{
					// Получение ширины картинки и запас на определённое расширение.
					int imageWidth = node.TreeView.ImageList.ImageSize.Width + 2;
					// The bounds are widened to the left so that a click on the node's image also
					// counts as a hit.
					result = new Rectangle(result.X - imageWidth, result.Y, result.Width + imageWidth, result.Height);
				}
			}

			return result;
		}

		/// <summary>
		/// Обрабатывает событие щелчка мышью на компоненте.
		/// </summary>
		/// <param name="e"><see cref="MouseEventArgs"/> содержащие информацию о событии.</param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			// The cursor position is read again here instead of using e.Location.
			Point clientPoint = this.PointToClient(Cursor.Position);
			TreeNode currentNode = GetNodeAt(clientPoint);

			// Обрабатываем только деревья с выбранным узлом, чтобы не сбрасывалось выделение
			// при клике в пустую область
			if (currentNode != null && SelectedNode != null)
			{
				// Производим изменения при клике только на картинку или текст
				if (GetNodeBounds(currentNode).Contains(clientPoint))
				{
					// Если это мультиселект
					if (MultipleSelectionMode)
					{ 
						if (ModifierKeys == Keys.Control
							&& SelectedNode == currentNode
							&& selectedNodes.Count > 1)
						{ 
							RemoveSelectedNode(currentNode);

							// TreeView не выделяет никаких узлов, если текущий не входит в список выделенных
							SelectedNode = selectedNodes[selectedNodes.Count - 1];
							// Ctrl-clicking the selected node makes the base control fire
							// BeforeSelect for it again; this flag makes OnBeforeSelect cancel
							// that one event so the node just deselected is not re-added.
							removeClickedNode = true;
						}
					}
					else
					{
						SelectedNode = currentNode;
					}
				}
			}
		}

		/// <summary>
		/// Обрабатывает событие <see cref="TreeView.BeforeSelect"/>.
		/// </summary>
		/// <param name="e"><see cref="TreeViewCancelEventArgs"/> содержащие информацию о событии.</param>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			if (removeClickedNode)
			{
				e.Cancel = true;
				removeClickedNode = false;
				return;
			}

			// Мультиселект разрешается только для перключения узлов одного уровня
			e.Cancel = MultipleSelectionMode
				&& SelectedNode != null
				&& !(e.Node.Parent != null && SelectedNode.Parent != null && e.Node.Parent == SelectedNode.Parent);

			// Если выделяемый узел уже выделен, то при нажатии CTRL — снимается выделение
			if (!e.Cancel
				&& ModifierKeys == Keys.Control
				&& selectedNodes.Contains(e.Node)
				&& e.Action != TreeViewAction.Unknown)
			{
				e.Cancel = true;
				RemoveSelectedNode(e.Node);
			}

			if (!e.Cancel)
				base.OnBeforeSelect(e);
		}


		/// <summary>
		/// Обрабатывает событие <see cref="TreeView.AfterSelect"/>.
		/// </summary>
		/// <param name="e"><see cref="TreeViewEventArgs"/>  содержащие информацию о событии.</param>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			// Reading ModifierKeys here means a selection made from the keyboard while Ctrl is
			// held is also added to the list.
			if (ModifierKeys == Keys.Control)
			{
				// Если выделенный узел не проверялся при отработке OnBeforeSelect, то добавляем его к выделенным
				// исключая повторное добавление при многократном щелчке с нажатым CTRL
				if (!selectedNodes.Contains(e.Node))
					selectedNodes.Add(e.Node);
			}
			else if (ModifierKeys == Keys.Shift)
			{
				// Если первый выбранный узел задан
				if (firstSelectedNode != null)
				{
					TreeNode startNode = firstSelectedNode;
					TreeNode finishNode = e.Node;
					// Example: anchor at index 5 and click at index 2 swap, so nodes 2, 3 and 4 go
					// in through the loop and then 5 is added as the far end.
					if (startNode.Index > finishNode.Index)
					{
						TreeNode swapNode = startNode;
						startNode = finishNode;
						finishNode = swapNode;
					}

					RemoveSelectedNodes();
					// The loop relies on both ends sharing a parent, which OnBeforeSelect enforces
					// under Ctrl or Shift. If they did not, NextNode could reach null before
					// finishNode and throw.
					for (TreeNode node = startNode; (node.Index < finishNode.Index); node = node.NextNode)
						selectedNodes.Add(node);

					// Добавляем граничные узлы c проверкой на повторное добавление
					// при выделении SHIFT в обратном порядке
					if (!selectedNodes.Contains(startNode))
						selectedNodes.Add(startNode);
					if (!selectedNodes.Contains(finishNode))
						selectedNodes.Add(finishNode);
				}
			}
			else
			{
				RemoveSelectedNodes();
				selectedNodes.Add(e.Node);
			}

			// Меняем цвет выделенных узлов
			OnChangeState(this, EventArgs.Empty);
			// Shift keeps the anchor fixed, so each later Shift-click redraws the range from the
			// same first node.
			if (ModifierKeys != Keys.Shift)
				firstSelectedNode = e.Node;

			base.OnAfterSelect(e);
		}

		/// <summary>
		/// Событие для сброса выделения на дереве.
		/// </summary>
		public event TreeViewEventHandler OnClearSelection;

		/// <summary>
		/// Обрабатывает событие состояния компонента (получение фокуса, потеря фокуса, блокировка-разблокировка)
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Данные о событии.</param>
		private void OnChangeState(object sender, EventArgs e)
		{
			// Меняем цвет выделенных узлов
			foreach (TreeNode node in selectedNodes)
			{
				if (Enabled)
				{
					// The colours are painted on the nodes themselves, so every listed node looks
					// selected and not just the base SelectedNode. Without focus the selection is
					// shown greyed.
					node.BackColor = Focused ? SystemColors.Highlight : SystemColors.ControlLight;
					node.ForeColor = Focused ? SystemColors.HighlightText : SystemColors.ControlText;
				}
				else
				{
					// While disabled, only the colours are reset and the handler is raised; the
					// node stays in the list and is recoloured once the control is enabled again.
					ClearSelection(node);
				}
			}
		}

		/// <summary>
		/// Сбрасывает выделение на узле дерева.
		/// </summary>
		/// <param name="node">Выделенный узел.</param>
		private void ClearSelection(TreeNode node)
		{
			node.BackColor = Color.Empty;
			node.ForeColor = Color.Empty;

			// Если есть обработчик сброса выделения, то обрабатываем его
			if (OnClearSelection != null)
				OnClearSelection(this, new TreeViewEventArgs(node));
		}

		/// <summary>
		/// Удаляет выбранный узел из списка выбранных.
		/// </summary>
		/// <param name="node">Узел дерева.</param>
		private void RemoveSelectedNode(TreeNode node)
		{
			if (node != null && selectedNodes.Contains(node))
			{
				ClearSelection(node);
				selectedNodes.Remove(node);
			}
		}

		/// <summary>
		/// Удаляет все выбранные узлы из списка выбранных.
		/// </summary>
		private void RemoveSelectedNodes()
		{
			// Every node raises OnClearSelection before the list is cleared, so handlers still see
			// the whole old list.
			foreach (TreeNode node in selectedNodes)
				ClearSelection(node);

			selectedNodes.Clear();
		}
	}
}
