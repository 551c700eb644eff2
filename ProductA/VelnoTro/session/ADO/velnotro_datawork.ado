* The analysis programs that Master.do runs (velnotro_datawork) are not part of this repository;
* Stata is pointed at the stand-in in stubs/ (see the README).
program define velnotro_datawork
	display as error "velnotro_datawork: the analysis programs are not installed"
	exit 199
end
