/*
 * Plays a scripted visual-novel scene from lists of script lines whose brace tags drive fades,
 * pauses, name plates, chapter titles, music, sound effects, tutorial overlays and a share menu.
 * Plain characters are normally added to the text one per frame. Init or InitSettingManual must
 * run before Start, which picks the prologue, epilogue or manual script and splices tutorial or
 * closing lines into it. Update runs a state machine over Mode: fade modes animate the fade image
 * and then return to play, play reads the current line, and wait blinks a cursor until NextPage is
 * called from outside. Past the last page, NextPage hands control back to MainManager according to
 * its mode, while a background picture swap runs on its own five-second timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Story : MonoBehaviour {
	/// <summary>
	/// Current state of Update's loop; fadein, fadeout, whiteFadein, whiteFadeout, play and wait
	/// each have a block in Update, and every change goes through SetMode so count restarts at
	/// zero.
	/// </summary>
	public enum Mode {
		play,
		pause,
		wait,
		fadein,
		fadeout,
		whiteFadein,
		whiteFadeout,
		charaFadein,
		charaFadeout,
		effect,
	}

	/// <summary>
	/// Starts in play, so the first Update begins reading page 0 straight away unless a tag
	/// switches the mode.
	/// </summary>
	private Mode mode = Mode.play;
	/// <summary>
	/// Frames since the last SetMode; fade blocks use count == 0 to set their starting colour, and
	/// wait uses it to time the cursor blink.
	/// </summary>
	private int count;

	private MainManager mm;
	private ResourceSprite rs;

	/// <summary>
	/// One prologue script per chapter, indexed by chapter, with each string being one page that is
	/// shown until the player advances unless it carries {v}. These are instance field
	/// initializers, so Start's inserts and removals change only this object's lists.
	/// </summary>
	private List<string>[] scenarioPrologueList = new List<string>[] {
		new List<string> {
			"{t05}{q0}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}あなた以外好きになるなんて",
			"{n}あなた以外の未来なんて",
			"{n}考えもしなかった。",
			"{n}また一緒に泣いたり\n笑ったり出来ると思ってた。",
			"{n}あなたとの思い出。",
			"{n}あなたとの時間。",
			"{n}ずっと続くと思っていた。",
			"{n}こんな残酷だけど\nどうしようもない気持ち\n伝えてもいいのかな。",
			"{n}わたしはこの春、高２になる。\nわたしには、大好きな幼馴染がいた。\nハヤトとは家が隣で仲も良かった\nけど喧嘩ばっかりしていた。",
			"{n}中学に入ってもいつもいっしょにいたから\n周りの友達から\n「夫婦みたいだね」って\nよく冷やかされてた。",
			"{n}そのたびにハヤトは\n「うるせぇよ。」と\n照れくさそうに\n下を向いた。",
			"{n}ハヤトはクラスの人気者で\nいつも周りに人が\n集まっていた。",
			"{n}顔もそこそこイケメンで\n女子にも人気があって\nモテるのに\n今まで彼女とかいなかった。",
			"{n}クラス替えで別のクラスになったときも\n廊下ですれちがうとハヤトはすれ違いざまに\nちょっかいだしてくる。",
			"{n}「もうっ！やめてよ～！」\nと言って私が追いかけると",
			"{n}ハヤトはにやにやしながら\n走って逃げていく。",
			"{n}私は途中で追いかけるのをあきらめて\nため息をついて「バカなんだから」と\nいうのが日課になっていた。",
			"{n}友達のゆうなからは「あかり～あんたたち、いつになったらつきあうのよ？」って言われたけど、わたしは「そんなんじゃないし」ってはぐらかしてた。",
			"{n}あまりに近すぎて\nあまりに一緒にいすぎて\nそんな風になるなんて想像できないし\n変な感じがした。",
			"{n}{c}\n[チュートリアル]",
			"{nはじめに}シナリオは章ごとに「プロローグ」「メイン」「エピローグ」に分かれています。\n流星のベルトコンベアを動かしていくと\nシナリオを読むことができます。",
			"{nはじめに}{o" + TUTORIAL_PAGE_1 + "}設定の「マニュアル」から、いつでも\n読み返せるので、長い文章を読むのが\n苦手なら読み飛ばしてもＯＫです。\n[1/19]",
			"{n}ゲームの説明は以上なので\nエンディングまでがんばってください！",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q1}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}くだらないことでけんかした。",
			"{n}いつものことだった。",
			"{n}いつものことだと思っていた。",
			"{n}数時間もすれば\nまた私の前に何食わぬ顔でやってきて\n「まだ怒ってんの～？」って\nふざけた顔で笑いかけてくるのに。",
			"{n}あの日はこなかったんだ。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q2}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}電話の相手はハヤトのお母さんからで、\n電話越しの声が震えていた。",
			"{n}「ハヤトが…病院…きて」",
			"{n}目の前が真っ白になって、途中\n声が耳に入らなくなった…\n電話を切って、慌てて家を飛び出した。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q3}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}ハヤトがいなくなってから\n数週間がたった。",
			"{n}学校に行っても\n友達に心配される。",
			"{n}食欲もなく、\nもともと華奢で小さかった私は\nさらに小さくなっていた。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q4}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}わたしはハヤトがいなくなってから\n学校帰りに\nハヤトとよく行った神社に毎日通っていた。",
			"{n}「そういえば駅前のゲーセンなくなるんだって」",
			"{n}「えっそうなの？よく行ってたよねー」",
			"{n}「あの時とったぬいぐるみどうした？」",
			"{n}「一緒に寝てるよ～」",
			"{n}「お前まだぬいぐるみ抱いて寝てんのか？」",
			"{n}「うるさいな～」",
			"{n}人があまり来ないから\n暗くなるまで二人でどうでもいい話\nをしていた。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q5}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}チャイムが鳴って\n教室に先生が入ってきた。",
			"{n}「みんなー、今日は転校生を紹介するぞ」",
			"{n}少しかがみながら教室に\n入ってきた転校生は、\nこの間、神社ですれ違ったあの男の人だ。",
			"{n}「初めまして、須藤\u3000隼人といいます。\nよろしくおねがいします。」",
			"{n}スッと通る声で自己紹介した。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q6}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}家に帰って、熱を測った。",
			"{n}３９℃あった。",
			"{n}もうろうとする頭で\nさっきのプールでの\n出来事を思い返していた。",
			"{n}助けてくれた時の事。",
			"{n}須藤君の胸の傷。",
			"{n}頭の中がハヤト以外の人のことを\n考えていることに\n罪悪感でいっぱいになった。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q7}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}須藤君から秘密を打ち明けられて\nわたしたちの距離は\nどんどん近くなっていた。",
			"{n}夕立が来て、傘を忘れた私は\n下駄箱の前で雨がやむのを待っていた。",
			"{n}須藤君が後ろから話しかけてきた。",
			"{n}「入る？\u3000こんな雨じゃ帰れないよな。」",
			"{n}「でも、家逆方向だし、悪いよ。」",
			"{n}「平気だよ。一緒に帰ろう。」",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q8}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}夢の原因がわかってから、\nわたしと須藤君の関係は、\nぎこちなくなっていた。",
			"{n}廊下ですれ違っても\n話すことはなかった。",
			"{n}須藤君は授業中、居眠りをしなくなった。",
			"{n}須藤君に感じていた気持ちって\nなんだったんだろう。",
			"{n}ハヤトに似ていたから？\nドナーだったから？",
			"{n}わたしはハヤトを忘れることはない。\n一生後悔し続ける。",
			"{n}そう、自分に言い聞かせていた。",
			"{n}{f5}",
		},
		new List<string> {
			"{t05}{q9}{u2}{f4}",
			"{t05}{f6}{q}{n}{f4}{u}{r4}{v}",
			"{n}わたしは、\n須藤君と付き合うようになったことを\nハヤトに報告しにいった。",
			"{n}ハヤトのお墓に\n須藤君がいた。",
			"{n}{f5}",
		},
	};
	/// <summary>
	/// One epilogue script per chapter. Each closes with a line that white-fades out, sets a
	/// chapter title, fades back in, pauses, opens the share menu through {s} and plays a sound,
	/// after which the page waits for EpiLastNext.
	/// </summary>
	private List<string>[] scenarioEpilogueList = new List<string>[] {
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}親同士も仲良くて、\n子供の頃、\nよく家族ぐるみで\n遊びに出かけていた。",
			"{n}わたしとハヤトの家族で\n川辺にキャンプに行った時、\nわたしは高いところに咲いている\n花を見つけた。",
			"{n}「あの花、きれいだなー。\nちょっとみてくる。」",
			"{n}「あそこは立ち入り禁止だし\n危ないからやめときなさい。」",
			"{n}お母さんに止められたけど\nこっそり花のところに行った。",
			"{n}花まであと一歩のところで\n岩に足を滑らせて\n川に落ちそうになった。",
			"{n}一瞬、もうだめかもって思った。",
			"{n}気が付いたとき、\nびしょ濡れのハヤトに抱えられていた。\nハヤトが助けてくれた。",
			"{n}忠告を無視して危険な場所に行く\n私を見つけて、ハヤトは心配して\n来てくれたんだ。",
			"{n}「おい、危ないだろ」",
			"{n}「だって…」",
			"{n}わたしは花を指さした。",
			"{n}「心配させんな！勝手に一人で行くなよ。\n危なっかしくてほっとけないだろ！」",
			"{n}「ごめん、、」",
			"{n}私は泣きながらハヤトにしがみついた。",
			"{n}「ちょっと待ってろ。」",
			"{n}ハヤトはそう言って、花を取りに行って\nくれた。",
			"{n}「お前の母さんには言わないから、もう絶対\n一人で危ないことするなよ。」",
			"{n}ハヤトはいつも本気で\n心配してくれる。",
			"{n}ぶっきら棒で\n口は悪いけど、\nハヤトはいつも助けてくれる。\nいつもそばにいてくれる…。",
			"{n}はずだった。",
			"{n}{r}{c}\n第２章へ続く",
			"{n}{r}{f5}{q0}{f4}{t05}{s0}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}ちょっと言い過ぎたかな。",
			"{n}でもこれだけはちゃんとしておきたかったんだ。\n幼馴染だからっていつも一緒にいるからって、関係を曖昧にしたくなかった。",
			"{n}ちゃんと言葉にして言ってほしかった。",
			"{n}でも今ならわかる。\n言葉なんてどうでもよかったんだ。",
			"{n}十分すぎるくらい、ハヤトの思い、\n伝わってきてたのに…。",
			"{n}それから数時間たっても\nハヤトは戻ってこなかった。",
			"{n}「プルルルル…プルルルル」",
			"{n}家に一本の電話がなった。",
			"{n}{r}{c}\n第３章へ続く",
			"{n}{r}{f5}{q1}{f4}{t05}{s1}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}小学生の私のお小遣いでは\nなかなか買えるものではなく\nただ見ているだけだった。",
			"{n}なのに\n今頃、\n売ってるわけない。",
			"{n}もしかしてあの時、ハヤトが\n買っていてずっと持っていたってこと？",
			"{n}なんでもっと早く渡してくれなかったんだろう。\n照れ屋のハヤトらしいな。",
			"{n}わたしはその指輪を薬指にはめてみた。\n小さすぎて途中までしか入らなかったけど。\n私の宝物になった。",
			"{n}わたしは、あの日のケンカを後悔しつづけた。",
			"{n}{r}{c}\n第４章へ続く",
			"{n}{r}{f5}{q2}{f4}{t05}{s2}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}あの日ハヤトが部屋を出て行ってから\nわたしの部屋はあの時のままで",
			"{n}ハヤトが置いていった\n数学のノートもそのままで",
			"{n}たまにページをめくっては\nハヤトの書いた文字を涙でにじませた。",
			"{n}わたしはぽっかり空いてしまった\n心の隙間を埋めることが\nできなかった。",
			"{n}{r}{c}\n第５章へ続く",
			"{n}{r}{f5}{q3}{f4}{t05}{s3}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}わたしは慌てて立ち上がり、\n神社を後にした。\nわたしの横を通り過ぎて行った男の人は、\nどことなくハヤトに似てる気がした。",
			"{n}背が高くて猫背で\n目の上まである長い前髪を\n横に流していて、色白で、\nどこか寂し気な表情をしている。",
			"{n}見た目は全然似てないけど\nなんとなく、\nそんな気がした。",
			"{n}ハヤトのこと考えすぎて\n知らない人まで似て見えちゃう。\nきっとそんな感じだろう。と\n思っていた。",
			"{n}{r}{c}\n第６章へ続く",
			"{n}{r}{f5}{q4}{f4}{t05}{s4}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}須藤君は、\n手で胸の傷を隠していた。",
			"{n}わたしはとっさに持っていたタオルを\n須藤君に渡した。",
			"{n}「ありがとう、洗濯して返すから。」",
			"{n}須藤くんはそう言ってプールを後にした。",
			"{n}見てはいけないものを\n見てしまった気がした。",
			"{n}友達のゆうながかけよってきた。",
			"{n}「大丈夫？！\u3000今日は帰って休んだほうがいいよ！」",
			"{n}わたしは早退することにした。",
			"{n}{r}{c}\n第７章へ続く",
			"{n}{r}{f5}{q5}{f4}{t05}{s5}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}須藤君は、心臓の提供者には\nただただ感謝しかない。\nこの命を大切にせいいっぱい生きなければ。\nと言っていた。",
			"{n}わたしはなんて言っていいかわからず、\nただうなずいていた。",
			"{n}{r}{c}\n第８章へ続く",
			"{n}{r}{f5}{q6}{f4}{t05}{s6}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}ハヤトのお母さんに話を聞きに行った。\nハヤトの家に行くのは事故があって以来\n初めてだった。",
			"{n}「久しぶりねー。あかりちゃん。\nあの子もきっと喜んでるわ」",
			"{n}ハヤトのお母さんは明るくふるまっていた。\n心臓移植の話をお母さんに聞くか悩んだけど真相が知りたいあまりに聞いてしまった。",
			"{n}ハヤトは、ドナー登録をしていた。と\nハヤトのお母さんは話してくれた。",
			"{n}「あのこ、誰かの役に立てるならって、\n私もお父さんも最初は\n反対してたんだけど…」",
			"{n}ハヤトのお母さんは涙ぐんでいた。",
			"{n}私も涙があふれてきて、\n申し訳ない気持ちでいっぱいになった。",
			"{n}私は須藤君に真実を伝えた。",
			"{n}須藤君は\n心臓の持ち主が私の大事な人だったことに\nひどくショックを受けていた。",
			"{n}真実を知ったあと\n須藤君は夢を見なくなった。",
			"{n}{r}{c}\n第９章へ続く",
			"{n}{r}{f5}{q7}{f4}{t05}{s7}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r4}{v}",
			"{n}それから須藤君は少しためらいながら",
			"{n}「あのさ、一つだけお願いがあるんだけど…」",
			"{n}「えっなにかな？」",
			"{n}「名前、下の名前で呼んでくれないかな？俺の事」",
			"{n}私は、須藤君とハヤトの名前が同じ\nことを知って以来須藤君のことを名字で呼んでいた。",
			"{n}「うん、わかった！隼人」",
			"{n}下の名前で呼ぶことで、今までより\nずっと距離が近くなった気がした。",
			"{n}須藤君の少し疲れていた顔が一気に明るくなった\n気がした。",
			"{n}「俺が守るから、そばにいるから」",
			"{n}須藤君は私のことをぎゅっと抱きしめながら言った。",
			"{n}わたしたちは、付き合うことになった。",
			"{n}{r}{c}\n第１０章へ続く",
			"{n}{r}{f5}{q8}{f4}{t05}{s8}{u3}",
		},
		new List<string> {
			"{t05}{f6}{q}{n}{f4}{r5}{v}",
			"{n}一年後…\nわたしたちは高３になっていた。",
			"{n}私は肩まであった髪をばっさりきって\nショートカットになった。",
			"{n}須藤君は前より活動的になった。\n控えていた運動も少しずつできるように\nなっていた。",
			"{n}私たちはあいかわらず一緒にいる。",
			"{n}最近は受験や進路のことでバタバタして\nあまり会えない日もあるけど気持ちは\n通じ合ってるって実感してる。",
			"{n}授業がおわって\n下駄箱を開けると中に手紙が入ってた。",
			"{n}あかりへ",
			"{n}最近、お互い忙しくて会えない日が続いて\n連絡もあんまりできなくてごめん。\nいつもあかりの事思ってるから。",
			"{n}思ったこと伝えるの苦手だから\n手紙に書きました。",
			"{n}いつも元気をくれてありがとう。",
			"{n}あかりと出会えてよかった。",
			"{n}将来、あかりと一緒になりたいと思ってる。\nこれからもずっと一緒にいよう。",
			"{n}隼人",
			"{n}手紙を読み終わって\n後ろを振り返ると\n隼人がいた。",
			"{n}{c}\nツナガル←ココロ\n\n[おわり]",
			"{n}{r}{f5}{q9}{f4}{t05}{s9}{u3}",
		},
	};
	/// <summary>
	/// Closing lines that Start inserts into the final chapter's epilogue, on the first round only
	/// (mm.round == 0).
	/// </summary>
	private List<string>   scenarioLastList = new List<string> {
		"{nサンプルゲームス}ゲームを最後までプレイしていただき、\nありがとうございました！(=^・ω・^=)",
		"{nサンプルゲームス}ストーリーは完結しましたが、\n２周目以降もプレイできますので\n宝石箱のコンプリートを目指して\nがんばってください！",
	};
	/// <summary>
	/// Manual pages; the {oN} tag at the start of each page sets the tutorial overlay through
	/// SetTutorial. Start reuses a trimmed form of this list inside the first prologue.
	/// </summary>
	private List<string>   scenarioTutorialList = new List<string> {
		"{n}{o" + TUTORIAL_PAGE_1 + "}{c}ツナガル←ココロ\n操作の説明\n\n[1/19]",
		"{n何をするゲーム？}{o" + TUTORIAL_PAGE_2 + "}流星のベルトコンベアから出現する\nハート、メール、電話を看板の指示通りに\n仕分ける放置系のフリックゲームです。\n[2/19]",
		"{nどんな操作？}{o" + TUTORIAL_PAGE_3 + "}ベルトコンベアは操作しなくても自動で\n動いているけど、速度がゆっくりなので\nなかなかハートは出現しません。\n[3/19]",
		"{nどんな操作？}{o" + TUTORIAL_PAGE_4 + "}ベルトコンベアを下方向に小きざみに\nフリック（画面をさっとはじく）すると\n加速させて早く動かすことができます。\n[4/19]",
		"{nどんな操作？}{o" + TUTORIAL_PAGE_5 + "}しばらくすると速度が落ちるので\n再びフリックすると速度を上げられます。\n次に・・・\n[5/19]",
		"{nどんな操作？}{o" + TUTORIAL_PAGE_6 + "}ハートが出現したら、看板の仕分け\nルールに合わせて左右方向のどちらかに\nフリックすると仕分けすることができます。\n[6/19]",
		"{n仕分けルール}{o" + TUTORIAL_PAGE_7 + "}仕分ける対象は「赤と青：２種類」「メール、ハート、電話：３種類」の違いがあり、看板の絵によって指定されています。\n[7/19]",
		"{n仕分けルール}{o" + TUTORIAL_PAGE_8 + "}仕分けのルールは、普段は「赤と青」だけど、フィーバーになるとランダムで変わるので\n注意してください。\n[8/19]",
		"{n日記帳}{o" + TUTORIAL_PAGE_9 + "}残り距離ゲージが「鍵マーク」に到達すると\n「日記帳」が出現して、メインのシナリオを\n読むことができます。\n[9/19]",
		"{nゼニ（お金）}{o" + TUTORIAL_PAGE_10 + "}正しく仕分けるとゼニが獲得できます。連続で仕分け成功すると「コンボ」になって、もらえるゼニがアップします。\n[10/19]",
		"{nカゴからの仕分け}{o" + TUTORIAL_PAGE_11 + "}仕分けなかったハートは下にある\n「くも」に入り、スワイプ（画面をなぞる）\nだけで自動で仕分けができます。\n[11/19]",
		"{nカゴからの仕分け}{o" + TUTORIAL_PAGE_12 + "}ただし、くもからの仕分けだとゼニは\nもらえるけどコンボ対象外で、くもが満杯に\nなるとベルトコンベアは非常停止します。\n[12/19]",
		"{nクリアするには？}{o" + TUTORIAL_PAGE_13 + "}章ごとに、ベルトコンベアを動かす距離が\n決まっていて、「残り０km」になると\n章クリアになります。\n[13/19]",
		"{n改造}{o" + TUTORIAL_PAGE_14 + "}ベルトコンベアを改造すると\n基本性能がアップするよ。\nゼニは消費するけど効率がアップします。\n[14/19]",
		"{nフィーバーセール}{o" + TUTORIAL_PAGE_15 + "}シェアや動画閲覧するとフィーバーになり\n一定時間、ハートたちがたくさん出現。仕分けに集中してコンボを狙うのがオススメ。\n[15/19]",
		"{n宝物}{o" + TUTORIAL_PAGE_16 + "}たまに出現する「宝石箱」の中には思い出の品が入っています。\n全て集めてコンプリートを目指しましょう！\n[16/19]",
		"{n最後に}{o" + TUTORIAL_PAGE_17 + "}放置系なのに忙しいと感じているかも\nしれないけど、遊び方は「アクション重視」\nと「放置重視」の好きな方を選べます。\n[17/19]",
		"{nアクション重視}{o" + TUTORIAL_PAGE_18 + "}腕が疲れても、黙々とストイックに\nベルトコンベアをひたすらフリック！\n改造は「エナジー」「スター」優先に\n[18/19]",
		"{n放置重視}{o" + TUTORIAL_PAGE_19 + "}仕分けたらアプリ終了して一定時間放置し、\n溜まった頃に仕分けしてまた放置。\nステータスは「くも」「エナジー」を優先に\n[19/19]",
		"{nサウンド協力}{c}(C)DOVA-SYNDROME\n(C)効果音ラボ\n(C)ポケットサウンド\n(C)SKIPMORE",
		"{n企画・制作}{c}\n株式会社サンプルゲームス",
	};
	/// <summary>
	/// The script being played. Start points it at one of the lists above rather than copying, so
	/// edits made through it change that list.
	/// </summary>
	private List<string>   scenarioList;

	/// <summary>
	/// Index into the prologue or epilogue arrays; set by Init.
	/// </summary>
	private int chapter;
	private bool epilogue;
	private bool manual;
	/// <summary>
	/// Index of the page (line) being shown; NextPage advances it.
	/// </summary>
	private int scenarioPage;
	/// <summary>
	/// Position of the next character to read in the current page; PlayScenario resets it to 0.
	/// </summary>
	private int scenarioIndex;
	/// <summary>
	/// Remaining pause in seconds set by a {t} tag; reading is suspended while it is above zero.
	/// </summary>
	private float stopTime;

	/// <summary>
	/// UI children looked up by path in Start; the hierarchy names must match or FindChild returns
	/// nothing.
	/// </summary>
	private GameObject frame;
	private GameObject plate;
	private GameObject pic;
	private GameObject fade;
	private GameObject frameBack;
	private GameObject plateBack;
	private GameObject title;
	private GameObject share;
	private GameObject shareBack;
	private GameObject requestReview;

	private GameObject background;
	private GameObject skip;
	private GameObject tutorial;
	private GameObject cursor;

	/// <summary>
	/// Epilogue ending state: NONE until a {s} tag shows the share menu (LAST), then NEXT once
	/// EpiLastNext lets NextPage end the epilogue story.
	/// </summary>
	private const int EPI_MOVE_NONE = 0;
	private const int EPI_MOVE_LAST = 1;
	private const int EPI_MOVE_NEXT = 2;
	/// <summary>
	/// Set by the first EpiLastNext call in the chapters that show a review prompt, so the second
	/// call moves on.
	/// </summary>
	private bool reviewFlag;

	/// <summary>
	/// Set by PlayAll; makes Update print the rest of the current page within one frame, and
	/// cleared when the page reaches wait.
	/// </summary>
	private bool allFlag;
	/// <summary>
	/// Set by a {v} tag and read at the end of the line, where it calls NextPage instead of
	/// waiting; cleared after use, so it covers one line.
	/// </summary>
	private bool nonStopFlag;

	/// <summary>
	/// Seconds until the next background swap; starts at 0, so the first swap happens on the first
	/// Update.
	/// </summary>
	private float pictureTime;
	private int pictureType;

	private int epiMove;

	// スクリプト内に記述する {} で囲まれたものは特殊記号。
	// {p[IMAGE]}		任意背景または画像表示（［］はビルドで組み込んだ画像ファイル名で、拡張子除く）（デフォルトはなし）
	// {fn}				画面に暗幕を張る n=0:クリア 1:黒で埋める 6:白で埋める
	// {fn}				画面フェード n=2:フェードイン 3:フェードアウト 4:ホワイトフェードイン 5:ホワイトフェードアウト
	// {tn}				タメ時間 単位は0.1秒
	// {n[NAMETAG]}		任意の名前タグ表示（デフォルトは非表示）
	// {qn}				任意のチャプタ表示（デフォルトは非表示）
	// {s}				シェアメニュー表示
	// {c}				センタリング表示（デフォルトは左詰め）
	// {rn}				「n」に数字が入ると音楽再生、空なら停止
	// {un}				「n」に数字が入ると効果音再生、空なら停止
	// {v}				行末で入力待ちをせず次行へ進む
	// {on}				チュートリアル表示

	protected void Start () {
		// Singletons are fetched first; every later MainManager check goes through mm.
		mm = MainManager.Instance;
		rs = ResourceSprite.Instance;

		// Makes the story canvas render through the main camera.
		transform.FindChild("UI").GetComponent<Canvas>().worldCamera = mm.mainCamera;
		frame = transform.FindChild("UI/Scenario(Text)").gameObject;
		plate = transform.FindChild("UI/Plate(Text)").gameObject;
		pic = transform.FindChild("UI/Picture(Image)").gameObject;
		fade = transform.FindChild("UI/Fade(Image)").gameObject;
		frameBack = transform.FindChild("UI/ScenarioBack(Image)").gameObject;
		plateBack = transform.FindChild("UI/PlateBack(Image)").gameObject;
		title = transform.FindChild("UI/Title").gameObject;
		share = transform.FindChild("UI/Share").gameObject;
		shareBack = transform.FindChild("UI/ShareBack").gameObject;
		requestReview = transform.FindChild("UI/RequestReview").gameObject;
		background = transform.FindChild("UI/Background").gameObject;
		skip = transform.FindChild("UI/Skip").gameObject;
		tutorial = transform.FindChild("UI/Tutorial").gameObject;
		cursor = transform.FindChild("UI/Cursor(Image)").gameObject;

		epiMove = EPI_MOVE_NONE;
		scenarioIndex = 0;
		// Starts at 1 so the first swap flips it to 0 and loads the "a" picture, e.g. "01_a" for
		// chapter 0.
		pictureType = 1;

		// Start with empty text and the fade image showing, so nothing appears until the script's
		// first fade-in.
		frame.GetComponent<Text>().text = string.Empty;
		fade.SetActive(true);

		cursor.SetActive(false);
		title.SetActive(false);
		share.SetActive(false);
		shareBack.SetActive(false);
		requestReview.SetActive(false);
		tutorial.SetActive(false);

		// The skip button is visible from the start only in collection or setting mode; a {s} tag
		// and tutorial page 1 can show it later.
		skip.SetActive(mm.GetMode() == MainManager.Mode.collection || mm.GetMode() == MainManager.Mode.setting);

		// Manual wrapper: the inserted first line pauses 0.5 s, clears the name plate, starts a
		// white fade-in and moves on without waiting; the appended "{f5}" white-fades out after
		// the last page.
		if (manual) {
			scenarioList = scenarioTutorialList;
			scenarioList.Insert(0, "{t05}{n}{f4}{v}");
			scenarioList.Add("{f5}");

			pic.SetActive(false);
		} else if (epilogue) {
			// エピローグ
			scenarioList = scenarioEpilogueList[chapter];
			// On the first round, the closing lines go before the final line, so they show after
			// the "[おわり]" page and before the closing fade and share menu.
			if (mm.round == 0 && chapter == MainManager.MAX_CHAPTER) {
				scenarioList.InsertRange(scenarioList.Count - 1, scenarioLastList);
			}
		} else {
			// プロローグ
			scenarioList = scenarioPrologueList[chapter];
			// In the first chapter's prologue, the tutorial pages replace the short help block on
			// the first round of proStory; otherwise that block is removed.
			if (chapter == 0) {
				if (mm.GetMode() == MainManager.Mode.proStory && mm.round == 0) {
                    // Drops the title page and the last two credit pages, then inserts the
                    // remaining pages just before the last two prologue lines.
                    scenarioTutorialList.RemoveAt(0);
                    scenarioTutorialList.RemoveAt(scenarioTutorialList.Count - 1);
                    scenarioTutorialList.RemoveAt(scenarioTutorialList.Count - 1);
                    scenarioList.InsertRange(scenarioList.Count-2, scenarioTutorialList);
				} else {
					// Each removal at Count-2 takes the line just before the final two, so four
					// calls remove the closing explanation line, the two help pages and the
					// tutorial header in turn, leaving the story text followed by the last two
					// lines.
					scenarioList.RemoveAt(scenarioList.Count-2);
					scenarioList.RemoveAt(scenarioList.Count-2);
					scenarioList.RemoveAt(scenarioList.Count-2);
					scenarioList.RemoveAt(scenarioList.Count-2);
				}
			}
		}

		// Fade image begins fully white, to match the white fade-in that opens the scripts;
		// leftover music and sound from the previous scene are stopped.
		fade.GetComponent<Image>().color = Color.white;
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.StopSE();
	}

	protected void Update () {
		// Each pass normally makes one reading step. Passes repeat within the same frame while eof
		// is true (a fade was just started, or allFlag is set). Fade blocks come before the play
		// block, so a fade that finishes falls straight into reading during the same pass.
		for (;;) {
			bool eof = false;

			if (mode == Mode.fadein) {
				Image img = fade.GetComponent<Image>();
				// count is 0 on the first fade frame because SetMode zeroed it and count++ runs
				// only at the end of Update.
				if (count == 0) {
					fade.SetActive(true);
					cursor.SetActive(false);
					img.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
				}
				// Alpha falls by 2/128 per sixtieth of a second scaled by deltaTime: at 60 fps
				// that is 1/64 per frame, so the fade takes about 64 frames, roughly 1.07 seconds.
				img.color -= new Color(0.0f, 0.0f, 0.0f, 2.0f / 128.0f) * Time.deltaTime * 60.0f;
				if (img.color.a <= 0.0f) {
					SetMode(Mode.play);
					fade.SetActive(false);
				}
			}
			// Fade-out leaves the image opaque and active, so the screen stays covered until a
			// later fade-in or {f0} clears it.
			if (mode == Mode.fadeout) {
				Image img = fade.GetComponent<Image>();
				if (count == 0) {
					fade.SetActive(true);
					cursor.SetActive(false);
					img.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				}
				img.color += new Color(0.0f, 0.0f, 0.0f, 2.0f / 128.0f) * Time.deltaTime * 60.0f;
				if (img.color.a >= 1.0f) {
					SetMode(Mode.play);
				}
			}
			// Same timing as the black fades, but with a white image.
			if (mode == Mode.whiteFadein) {
				Image img = fade.GetComponent<Image>();
				if (count == 0) {
					fade.SetActive(true);
					cursor.SetActive(false);
					img.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
				img.color -= new Color(0.0f, 0.0f, 0.0f, 2.0f / 128.0f) * Time.deltaTime * 60.0f;
				if (img.color.a <= 0.0f) {
					SetMode(Mode.play);
					fade.SetActive(false);
				}
			}
			if (mode == Mode.whiteFadeout) {
				Image img = fade.GetComponent<Image>();
				if (count == 0) {
					fade.SetActive(true);
					cursor.SetActive(false);
					img.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				}
				img.color += new Color(0.0f, 0.0f, 0.0f, 2.0f / 128.0f) * Time.deltaTime * 60.0f;
				if (img.color.a >= 1.0f) {
					SetMode(Mode.play);
				}
			}

			if (mode == Mode.play) {
				// The pause counts down in real seconds and is clamped to exactly 0, which lets
				// the == 0 test below resume reading.
				if (stopTime > 0.0f) {
					stopTime -= Time.deltaTime;
					if (stopTime < 0.0f) {
						stopTime = 0.0f;
					}
				}

				if (stopTime == 0.0f) {
					// Past the last page there is nothing left to read, so the loop stops.
					if (scenarioPage >=  scenarioList.Count) {
						break;
					}
					// End of line: a pending {v} moves straight to the next page; otherwise the
					// page waits for input.
					if (scenarioIndex >= scenarioList[scenarioPage].Length) {
						if (nonStopFlag) {
							nonStopFlag = false;
							NextPage();
						} else {
							SetMode(Mode.wait);
							allFlag = false;
						}
					} else {
						// In play-all mode, every character step asks for another pass, so the
						// whole page is written in one frame.
						if (allFlag) {
							eof = true;
						}

						string charStr = scenarioList[scenarioPage].Substring(scenarioIndex, 1);
						scenarioIndex++;

						// Tag found: the letter after "{" picks the branch. Each branch consumes
						// its argument and leaves scenarioIndex on the closing "}", which the
						// increment after the branches skips.
						if (charStr == "{") {  // スタンプ発見
							charStr = scenarioList[scenarioPage].Substring(scenarioIndex, 1);
							scenarioIndex++;
							// The argument runs to the next "}". An empty one hides the picture;
							// otherwise the sprite is loaded from Resources/Texture and sized
							// natively. The five-second swap at the end of Update replaces this
							// sprite when it fires.
							if (charStr == "p") {  // 任意の背景
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								if (charStr == string.Empty) {
									pic.SetActive(false);
									pic.GetComponent<Image>().sprite = null;
								} else {
									pic.SetActive(true);
									pic.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/" + charStr);
									pic.GetComponent<Image>().SetNativeSize();
								}
							} else if (charStr == "f") {  // 暗転
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, 1);
								scenarioIndex++;
								if (charStr == "0") {
									fade.SetActive(false);
								} else if (charStr == "1") {
									fade.SetActive(true);
									fade.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
								} else if (charStr == "2") {
									SetMode(Mode.fadein);
									eof = true;
								} else if (charStr == "3") {
									SetMode(Mode.fadeout);
									eof = true;
								} else if (charStr == "4") {
									SetMode(Mode.whiteFadein);
									eof = true;
								} else if (charStr == "5") {
									SetMode(Mode.whiteFadeout);
									eof = true;
								} else if (charStr == "6") {
									fade.SetActive(true);
									fade.GetComponent<Image>().color = Color.white;
								}
							} else if (charStr == "t") {  // タメ時間（0.1秒単位）
								// Exactly two digits are read, e.g. "{t05}" gives "05", which
								// becomes 0.5 seconds.
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, 2);
								scenarioIndex += 2;
								stopTime = float.Parse(charStr) / 10.0f;
							} else if (charStr == "n") {  // 名前タグ
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								if (charStr == string.Empty) {
									plateBack.SetActive(false);
									plate.GetComponent<Text>().text = string.Empty;
								} else {
									plateBack.SetActive(true);
									plate.GetComponent<Text>().text = charStr;
								}
							} else if (charStr == "q") {  // 章タグ
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								if (charStr == string.Empty) {
									title.SetActive(false);
								} else {
									title.SetActive(true);
									int index = int.Parse(charStr);
									title.transform.FindChild("Chapter(Text)").GetComponent<Text>().text = ("第 " + (index + 1) + " 章");
									title.transform.FindChild("Title(Text)").GetComponent<Text>().text = SettingData.storyTitle[index];
									UIDetail.chapter = index;
								}
							} else if (charStr == "s") {  // シェアメニュー
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;

								share.SetActive(true);
								shareBack.SetActive(true);
								skip.SetActive(true);

								epiMove = EPI_MOVE_LAST;

								if (mm.GetMode() == MainManager.Mode.collection) {
									shareBack.transform.FindChild("Share(Text)").gameObject.SetActive(false);
									shareBack.transform.FindChild("Black(Image)").gameObject.SetActive(false);
									shareBack.transform.FindChild("White(Image)").gameObject.SetActive(false);
								} else {
									shareBack.transform.FindChild("Share(Text)").gameObject.SetActive(true);
									shareBack.transform.FindChild("Black(Image)").gameObject.SetActive(true);
									shareBack.transform.FindChild("White(Image)").gameObject.SetActive(true);
								}

								if (charStr == MainManager.MAX_CHAPTER.ToString()) {
									shareBack.transform.FindChild("Continue(Text)").GetComponent<Text>().text = "完";
								} else {
									shareBack.transform.FindChild("Continue(Text)").GetComponent<Text>().text = "つづく";
								}
							} else if (charStr == "c") {  // センタリング
								// Steps past "}" and prints everything after it at once, centred;
								// e.g. "{n}{c}\n[チュートリアル]" shows "\n[チュートリアル]". The index is then
								// set to Length - 1, and the shared increment below brings it to
								// Length, so the page ends.
								scenarioIndex++;
								frame.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
								frame.GetComponent<Text>().text = scenarioList[scenarioPage].Substring(scenarioIndex);
								scenarioIndex = scenarioList[scenarioPage].Length - 1;
							} else if (charStr == "r") {  // BGM指定
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								if (charStr == string.Empty) {
									SoundManager.Instance.StopBGM();
								} else {
									SoundManager.Instance.PlayBGM(int.Parse(charStr));
								}
							} else if (charStr == "u") {  // 効果音指定
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								if (charStr == string.Empty) {
									SoundManager.Instance.StopSE();
								} else {
									SoundManager.Instance.PlaySE(int.Parse(charStr));
								}
							} else if (charStr == "v") {  // 改行・一時停止しない
								nonStopFlag = true;
							} else if (charStr == "o") {  // チュートリアル指定
								int eofPoint = scenarioList[scenarioPage].IndexOf("}",scenarioIndex);  // }終端
								charStr = scenarioList[scenarioPage].Substring(scenarioIndex, eofPoint - scenarioIndex);
								scenarioIndex = eofPoint;
								SetTutorial(int.Parse(charStr));
							}
							// Skips the closing "}" for every tag branch.
							scenarioIndex++;
						} else {  // 文字描画
							// A plain character is appended, so text grows one character per step.
							Text text = frame.GetComponent<Text>();
							text.text += charStr;
						}
					}
				}
			}

			// The cursor appears on the first wait frame and toggles every 20 frames, but stays
			// hidden once the share menu has set epiMove. Wait is left only when outside code
			// calls NextPage or PlayScenario.
			if (mode == Mode.wait) {
				if (count == 0) {
					cursor.SetActive(true);
				} else if (count % 20 == 0) {
					cursor.SetActive(!cursor.activeSelf);
				}

				if (epiMove != EPI_MOVE_NONE) {
					cursor.SetActive(false);
				}
			}

			if (mode == Mode.pause) {
			}
			// Without eof, a single step is taken per frame.
			if (!eof)
				break;
		}

		// Adding 5 rather than resetting keeps the five-second period steady when a frame
		// overshoots.
		pictureTime -= Time.deltaTime;
		if (pictureTime <= 0.0f) {
			pictureTime += 5.0f;

			pictureType = (pictureType + 1) % 2;
			bool isEpi9Common = false;
			// The final chapter's epilogue uses the "c" and "d" pictures instead of "a" and "b".
			if (chapter == MainManager.MAX_CHAPTER && epilogue) {
				isEpi9Common = true;
			}
			string name = null;
			if (isEpi9Common) {
				// 第10章エピローグはエピローグ共通絵で背景２種
				name = (chapter + 1).ToString().PadLeft(2, '0') + "_" + (pictureType == 0 ? "c" : "d");
			} else {
				// e.g. chapter 2 with pictureType 1 gives "03_b".
				name = (chapter + 1).ToString().PadLeft(2, '0') + "_" + (pictureType == 0 ? "a" : "b");
			}
			pic.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/" + name);
			pic.GetComponent<Image>().SetNativeSize();
		}

		// Advances once per Update, after all passes, so count-based timings are measured in
		// frames.
		count++;
	}

	public Mode GetMode() {
		return mode;
	}
	/// <summary>
	/// Resetting count lets each mode's count == 0 setup run on its first frame.
	/// </summary>
	public void SetMode(Mode mode) {
		this.mode = mode;
		count = 0;
	}

	/// <summary>
	/// Start reads these values to choose the script, so this must be called before Start runs.
	/// </summary>
	public void Init(int chapter, bool epilogue) {
		this.chapter = chapter;
		this.epilogue = epilogue;
	}

	/// <summary>
	/// Manual mode takes precedence over epilogue in Start.
	/// </summary>
	public void InitSettingManual() {
		this.manual = true;
	}

	/// <summary>
	/// Past the last page, the action depends on the MainManager mode. proStory ends at once.
	/// epiStory ends only after EpiLastNext has set NEXT. A collection prologue shows an
	/// interstitial and the banner, while a collection epilogue does nothing more here. setting
	/// mode ends and shows the banner. Otherwise the next page starts.
	/// </summary>
	public void NextPage() {
		scenarioPage++;
		if (scenarioPage >=  scenarioList.Count) {
			if (mm.GetMode() == MainManager.Mode.proStory) {
				mm.EndProStory();
			} else if (mm.GetMode() == MainManager.Mode.epiStory) {
				if (epiMove == EPI_MOVE_NEXT) {
					mm.EndEpiStory();
				}
			} else if (mm.GetMode() == MainManager.Mode.collection) {
				if (!epilogue) {
					mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION_STORY);
					mm.SetVisibilityAdvertisingBanner(true);
				}
			} else if (mm.GetMode() == MainManager.Mode.setting) {
				mm.EndSettingStory();
				mm.SetVisibilityAdvertisingBanner(true);
			}
		} else {
            PlayScenario();
		}
	}

    /// <summary>
    /// Resets the text box, hides the share menu and cursor, and returns to play. The name plate,
    /// picture and title are left as they were. A garbage collection and an unused-asset unload run
    /// on every page change.
    /// </summary>
    public void PlayScenario()
    {
        scenarioIndex = 0;
        frame.GetComponent<Text>().alignment = TextAnchor.UpperLeft;
        frame.GetComponent<Text>().text = string.Empty;
        share.SetActive(false);
        shareBack.SetActive(false);

        cursor.SetActive(false);
        SetMode(Mode.play);

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

	/// <summary>
	/// Setting the page to Count means NextPage's increment lands past the end, so the
	/// end-of-script path runs at once.
	/// </summary>
	public void ProStoryTutorialSkip()
	{
		scenarioPage = scenarioList.Count;
		NextPage();
	}

	/// <summary>
	/// On the first round, chapter 0 and the final chapter show a review prompt on the first call
	/// and only advance on the second. Other chapters and later rounds advance at once. The chapter
	/// is read from mm.chapter, not from this object's field.
	/// </summary>
	public void EpiLastNext() {
		if (mm.round == 0) {
			if (mm.chapter == 0) {
				if (reviewFlag) {
					epiMove = EPI_MOVE_NEXT;
					NextPage();
				} else {
					requestReview.SetActive(true);
					requestReview.transform.FindChild("Review(Image)").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/review_text0");
					requestReview.transform.FindChild("Review(Image)").GetComponent<Image>().SetNativeSize();
					reviewFlag = true;
				}
			} else if (mm.chapter == MainManager.MAX_CHAPTER) {
				if (reviewFlag) {
					epiMove = EPI_MOVE_NEXT;
					NextPage();
				} else {
					requestReview.SetActive(true);
					requestReview.transform.FindChild("Review(Image)").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/review_text0");
					requestReview.transform.FindChild("Review(Image)").GetComponent<Image>().SetNativeSize();
					reviewFlag = true;
				}
			} else {
				epiMove = EPI_MOVE_NEXT;
				NextPage();
			}
		} else {
			epiMove = EPI_MOVE_NEXT;
			NextPage();
		}
	}

	/// <summary>
	/// Update picks the flag up on the next character and prints the rest of the page in that
	/// frame.
	/// </summary>
	public void PlayAll() {
		allFlag = true;
	}

	/// <summary>
	/// Hides the three arrow images used by the tutorial overlay.
	/// </summary>
	private void ResetTutorial() {
		tutorial.transform.FindChild("Flick(Image)").gameObject.SetActive(false);
		tutorial.transform.FindChild("FlickBaggageLeft(Image)").gameObject.SetActive(false);
		tutorial.transform.FindChild("FlickBaggageRight(Image)").gameObject.SetActive(false);
	}
	/// <summary>
	/// Page numbers are written into the script strings, e.g. "{o" + TUTORIAL_PAGE_1 + "}" becomes
	/// "{o1}".
	/// </summary>
	private const int TUTORIAL_PAGE_0 = 0;
	private const int TUTORIAL_PAGE_1 = 1;
	private const int TUTORIAL_PAGE_2 = 2;
	private const int TUTORIAL_PAGE_3 = 3;
	private const int TUTORIAL_PAGE_4 = 4;
	private const int TUTORIAL_PAGE_5 = 5;
	private const int TUTORIAL_PAGE_6 = 6;
	private const int TUTORIAL_PAGE_7 = 7;
	private const int TUTORIAL_PAGE_8 = 8;
	private const int TUTORIAL_PAGE_9 = 9;
	private const int TUTORIAL_PAGE_10 = 10;
	private const int TUTORIAL_PAGE_11 = 11;
	private const int TUTORIAL_PAGE_12 = 12;
	private const int TUTORIAL_PAGE_13 = 13;
	private const int TUTORIAL_PAGE_14 = 14;
	private const int TUTORIAL_PAGE_15 = 15;
	private const int TUTORIAL_PAGE_16 = 16;
	private const int TUTORIAL_PAGE_17 = 17;
	private const int TUTORIAL_PAGE_18 = 18;
	private const int TUTORIAL_PAGE_19 = 19;
	/// <summary>
	/// Pages with no branch here (3, 5, 8, 12, 18, 19) keep the overlay from the previous page.
	/// Page 1 sets the overlay background, but the overlay itself is switched on at page 2.
	/// </summary>
	private void SetTutorial(int page) {
		if (page == TUTORIAL_PAGE_0) {
			ResetTutorial();
		} else if (page == TUTORIAL_PAGE_1) {
			// Hides the story picture, shows the skip button and starts a ping-pong tween that
			// moves its text toward y -120 every half second.
			tutorial.transform.FindChild("Background(Image)").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/tutorial");
			pic.SetActive(false);
			skip.gameObject.SetActive(true);
			skip.transform.FindChild("Skip(Text)").gameObject.SetActive(true);
			iTween.MoveTo(skip.transform.FindChild("Skip(Text)").gameObject, iTween.Hash(
				"y", -120,
				"time", .5f,
				"easetype", iTween.EaseType.linear,
				"looptype", iTween.LoopType.pingPong
			));
		} else if (page == TUTORIAL_PAGE_2) {
			tutorial.SetActive(true);
			ResetTutorial();
		} else if (page == TUTORIAL_PAGE_4) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(0, 280));
		} else if (page == TUTORIAL_PAGE_6) {
			ResetTutorial();
			SetTutorialArrow2();
		} else if (page == TUTORIAL_PAGE_7) {
			ResetTutorial();
			SetTutorialArrow3();
		} else if (page == TUTORIAL_PAGE_9) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(-215, 750));
		} else if (page == TUTORIAL_PAGE_10) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(230, 800));
		} else if (page == TUTORIAL_PAGE_11) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(0, -80));
		} else if (page == TUTORIAL_PAGE_13) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(-160, 800));
		} else if (page == TUTORIAL_PAGE_14) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(170, -40));
		} else if (page == TUTORIAL_PAGE_15) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(230, 650));
		} else if (page == TUTORIAL_PAGE_16) {
			ResetTutorial();
			SetTutorialArrow(new Vector3(0, 600));
		} else if (page == TUTORIAL_PAGE_17) {
			ResetTutorial();
		}
	}
	/// <summary>
	/// Places the flick arrow and loops it 70 units down each second; e.g. (0, 280) moves to y 210.
	/// Stopping first means only the new tween drives the arrow.
	/// </summary>
	private void SetTutorialArrow(Vector3 pos) {
		GameObject tutorialFlickGo = tutorial.transform.FindChild("Flick(Image)").gameObject;
		tutorialFlickGo.SetActive(true);
		tutorialFlickGo.transform.localPosition = pos;
		iTween.Stop(tutorialFlickGo);
		iTween.MoveTo(tutorialFlickGo, iTween.Hash(
			"y", pos.y - 70,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
	}
	/// <summary>
	/// Shows both sideways arrows: the left one is turned 180 degrees and loops from x -50 to -100,
	/// and the right one loops from x 50 to 100, each over one second.
	/// </summary>
	private void SetTutorialArrow2() {
		GameObject tutorialFlickGoBaggageLeft = tutorial.transform.FindChild("FlickBaggageLeft(Image)").gameObject;
		tutorialFlickGoBaggageLeft.SetActive(true);
		Vector3 pos = new Vector3(-50, 120);
		tutorialFlickGoBaggageLeft.transform.localPosition = pos;
		tutorialFlickGoBaggageLeft.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
		iTween.MoveTo(tutorialFlickGoBaggageLeft, iTween.Hash(
			"x", pos.x - 50,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
		GameObject tutorialFlickGoBaggageRight = tutorial.transform.FindChild("FlickBaggageRight(Image)").gameObject;
		tutorialFlickGoBaggageRight.SetActive(true);
		pos = new Vector3(50, 120);
		tutorialFlickGoBaggageRight.transform.localPosition = pos;
		tutorialFlickGoBaggageRight.transform.localRotation = Quaternion.Euler(Vector3.zero);
		iTween.MoveTo(tutorialFlickGoBaggageRight, iTween.Hash(
			"x", pos.x + 50,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
	}
	/// <summary>
	/// Shows both arrows turned 270 degrees at x -230 and 230, each looping from y 330 down to 260
	/// every second after its old tween is stopped.
	/// </summary>
	private void SetTutorialArrow3() {
		GameObject tutorialFlickGoBaggageLeft = tutorial.transform.FindChild("FlickBaggageLeft(Image)").gameObject;
		tutorialFlickGoBaggageLeft.SetActive(true);
		Vector3 pos = new Vector3(-230, 330);
		tutorialFlickGoBaggageLeft.transform.localPosition = pos;
		tutorialFlickGoBaggageLeft.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
		iTween.Stop(tutorialFlickGoBaggageLeft);
		iTween.MoveTo(tutorialFlickGoBaggageLeft, iTween.Hash(
			"y", pos.y - 70,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
		GameObject tutorialFlickGoBaggageRight = tutorial.transform.FindChild("FlickBaggageRight(Image)").gameObject;
		tutorialFlickGoBaggageRight.SetActive(true);
		pos = new Vector3(230, 330);
		tutorialFlickGoBaggageRight.transform.localPosition = pos;
		tutorialFlickGoBaggageRight.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
		iTween.Stop(tutorialFlickGoBaggageRight);
		iTween.MoveTo(tutorialFlickGoBaggageRight, iTween.Hash(
			"y", pos.y - 70,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
	}

	/// <summary>
	/// Stops the looping tweens on the skip text and the three tutorial arrows when the story
	/// object is destroyed.
	/// </summary>
	private void OnDestroy () {
		iTween.Stop(skip.transform.FindChild("Skip(Text)").gameObject);
		iTween.Stop(tutorial.transform.FindChild("Flick(Image)").gameObject);
		iTween.Stop(tutorial.transform.FindChild("FlickBaggageLeft(Image)").gameObject);
		iTween.Stop(tutorial.transform.FindChild("FlickBaggageRight(Image)").gameObject);
	}
}
