/*
 * Recognizes hidden key sequences and reports which control each one unlocks. The constructor
 * builds a tree keyed by Keys from the SecretControlInfo entries. Handle then moves a cursor one
 * node per key press, calling completed when it reaches a node holding a control and progressed
 * while a sequence is only partly typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Commons.Structure;

namespace Torvofen.EtubeProject
{
	public class SecretKeyHandler
	{
		public class SecretControlInfo
		{
			private Control targetControl;

			private Keys[] secretKeys;

			private string passwordUserID;

			private bool isAlreadyPasswordInput;

			public Control TargetControl
			{
				get
				{
					return targetControl;
				}
				set
				{
					targetControl = value;
				}
			}

			public Keys[] SecretKeys
			{
				get
				{
					return secretKeys;
				}
				set
				{
					secretKeys = value;
				}
			}

			public string PasswordUserID
			{
				get
				{
					return passwordUserID;
				}
				set
				{
					passwordUserID = value;
				}
			}

			public bool IsAlreadyPasswordInput
			{
				get
				{
					return isAlreadyPasswordInput;
				}
				set
				{
					isAlreadyPasswordInput = value;
				}
			}
		}

		private readonly TreeNode<Keys, Control> secretKeyRootNode;

		private TreeNode<Keys, Control> secretKeyCurrentNode;

		protected SecretKeyHandler(IEnumerable<SecretControlInfo> secretControls)
		{
			secretKeyRootNode = CreateSecretKeyTree(secretControls);
			secretKeyCurrentNode = secretKeyRootNode;
		}

		public static SecretKeyHandler Of(params SecretControlInfo[] secetControls)
		{
			return Of(Enumerable.AsEnumerable<SecretControlInfo>((IEnumerable<SecretControlInfo>)secetControls).ToList());
		}

		public static SecretKeyHandler Of(IEnumerable<SecretControlInfo> secretControls)
		{
			return new SecretKeyHandler(secretControls);
		}

		public void Handle(KeyEventArgs e, Action<Control> completed)
		{
			Handle(e, completed, delegate
			{
			});
		}

		public void Handle(KeyEventArgs e, Action<Control> completed, Action progressed)
		{
			// Continuing a sequence needs both Ctrl and Shift held, and Alt is not checked. Any
			// other press restarts at the root, so it can still begin a new sequence. Example for
			// keys {A, B}: Ctrl+Shift+A then Ctrl+Shift+B completes, but Ctrl+Shift+A then a plain
			// B looks B up at the root.
			if ((e.Modifiers & (Keys.Shift | Keys.Control)) != (Keys.Shift | Keys.Control))
			{
				secretKeyCurrentNode = secretKeyRootNode;
			}
			secretKeyCurrentNode = secretKeyCurrentNode.GetChild(e.KeyCode);
			if (secretKeyCurrentNode != null)
			{
				// A node holding a control ends the match and resets the cursor, so when one
				// sequence is a prefix of a longer one, the shorter always completes first.
				if (secretKeyCurrentNode.Value != null)
				{
					completed(secretKeyCurrentNode.Value);
					secretKeyCurrentNode = secretKeyRootNode;
				}
				else
				{
					progressed();
				}
			}
			else
			{
				secretKeyCurrentNode = secretKeyRootNode;
			}
		}

		protected virtual TreeNode<Keys, Control> CreateSecretKeyTree(IEnumerable<SecretControlInfo> srcs)
		{
			// The root's Value is never reported, because Handle always steps to a child before
			// checking Value, so an entry with no keys is ignored.
			TreeNode<Keys, Control> treeNode = new TreeNode<Keys, Control>(Keys.None, (Control)null);
			foreach (SecretControlInfo src in srcs)
			{
				TreeNode<Keys, Control> treeNode2 = treeNode;
				Keys[] secretKeys = src.SecretKeys;
				foreach (Keys key in secretKeys)
				{
					treeNode2 = AddKeyNode(treeNode2, key);
				}
				// Entries that share a prefix share nodes, and an entry with the same full
				// sequence as an earlier one replaces its control.
				treeNode2.Value = src.TargetControl;
			}
			return treeNode;
		}

		private static TreeNode<Keys, Control> AddKeyNode(TreeNode<Keys, Control> parent, Keys key)
		{
			TreeNode<Keys, Control> treeNode = Enumerable.FirstOrDefault<TreeNode<Keys, Control>>(parent.Children, (Func<TreeNode<Keys, Control>, bool>)((TreeNode<Keys, Control> node) => node.Key == key));

			if (treeNode != null)
			{
				return treeNode;
			}
			TreeNode<Keys, Control> treeNode2 = new TreeNode<Keys, Control>(key, null);
			parent.Children = Enumerable.Concat<TreeNode<Keys, Control>>(parent.Children, (IEnumerable<TreeNode<Keys, Control>>)(new TreeNode<Keys, Control>[1]
			{
				treeNode2
			}));
			return treeNode2;
		}
	}
}
